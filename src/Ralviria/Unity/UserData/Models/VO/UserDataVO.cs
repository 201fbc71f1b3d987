/*
 * Serializable container that pairs a format version number with the serialized bytes of a
 * user-data model, as written to and read from disk.
 */
using System;

namespace Ralviria.Unity.UserData.Models.VO
{
    [Serializable]
    public class UserDataVO
    {
        public UserDataVO(uint version, byte[] data)
        {
            Version = version;
            Data = data;
        }
        
        public uint Version { get; protected set; }

        public byte[] Data { get; protected set; }
    }
}
