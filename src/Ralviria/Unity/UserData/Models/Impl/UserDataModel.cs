/*
 * Holds a value of type TData and converts it to and from a versioned UserDataVO with
 * BinaryFormatter. SetData deserializes the VO's bytes into _Data, and GetData serializes _Data
 * and stamps it with this model's Version. Subclasses replace the value directly through
 * ResetData.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Ralviria.Unity.UserData.Models.Api;
using Ralviria.Unity.UserData.Models.VO;

namespace Ralviria.Unity.UserData.Models.Impl
{
	public class UserDataModel<TData> : IUserDataModel
	{
		#region Properties

		public string Filename { get; private set; }
		
		public uint Version { get; private set; }

		protected TData _Data { get; private set; }
		
		#endregion
		
		
		#region Constructors
		
		public UserDataModel(string filename, uint version)
		{
			Filename = filename;
			Version = version;
		}
		
		#endregion
		
		
		#region IUserDataModel implementation

		public void SetData(UserDataVO data)
		{
			MemoryStream memoryStream = new MemoryStream(data.Data);
		        
			BinaryFormatter binaryFormatter = new BinaryFormatter();
		        
			// The cast throws InvalidCastException if the stored object is not a TData.
			_Data = (TData)binaryFormatter.Deserialize(memoryStream);
		}
		
		public UserDataVO GetData()
		{
			MemoryStream memoryStream = new MemoryStream();
		        
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Serialize(memoryStream, _Data);
			
			return new UserDataVO(Version, memoryStream.GetBuffer());
		}
		
		#endregion
		
		
		#region Methods
		
		protected void ResetData(TData data)
		{
			_Data = data;
		}
		
		#endregion
	}
}
