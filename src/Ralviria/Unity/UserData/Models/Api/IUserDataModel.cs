/*
 * Describes user data held as a UserDataVO, with a file name and an unsigned version number.
 */
namespace Ralviria.Unity.UserData.Models.Api
{
    using System;
    using VO;

	public interface IUserDataModel
	{
	    string Filename { get; }
        uint Version { get; }

        void SetData(UserDataVO data);
        UserDataVO GetData();
    }
}
