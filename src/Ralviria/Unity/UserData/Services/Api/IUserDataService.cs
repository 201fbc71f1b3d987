/*
 * Loads a model from its file, stores it to the file, or deletes the file. Load and store each
 * return a bool.
 */
namespace Ralviria.Unity.UserData.Services.Api
{
    using Models.Api;
    using Models.VO;
    using UnityEngine;

    public interface IUserDataService
    {
        bool LoadFromFile(IUserDataModel model);
        bool StoreToFile(IUserDataModel model);
        void DeleteFile(IUserDataModel model);
    }
}
