/*
 * Saves, loads and deletes user-data models as files named by each model's Filename under Unity's
 * persistent data path. Storing wraps the model's bytes in a UserDataVO and writes it with
 * BinaryFormatter. Loading reads the VO back, runs registered upgraders until its version reaches
 * the model's, then hands the result to SetData. The injected UserDataUpgradersModel supplies
 * those steps, keyed by the model's runtime type.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Ralviria.Unity.UserData.Models.Api;
using Ralviria.Unity.UserData.Models.Impl;
using Ralviria.Unity.UserData.Models.VO;
using Ralviria.Unity.UserData.Services.Api;
using UnityEngine;

namespace Ralviria.Unity.UserData.Services.Impl
{
    public class UserDataService : IUserDataService
    {
        #region Injectables

        [Inject]
        private UserDataUpgradersModel _UpgradersModel;
        
        #endregion
        
        #region IUserDataService implementation
        
        public bool LoadFromFile(IUserDataModel model)
        {
            string path = Application.persistentDataPath + Path.DirectorySeparatorChar + model.Filename;
            
            if (File.Exists(path))
            {
                try
                {
                    using FileStream file = File.Open(path, FileMode.Open);
                    BinaryFormatter formatter = new BinaryFormatter();
                    UserDataVO data = (UserDataVO)formatter.Deserialize(file);
                    file.Close();
                    
                    // Example: a file at version 1 loaded by a model at version 3 passes through
                    // the steps registered at indexes 1 and 2. Each step must return a VO with a
                    // higher version, or this loop does not end.
                    while (data.Version < model.Version)
                    {
                        data = _UpgradersModel.GetUpgrader(model.GetType(), data.Version)(data);
                    }
                    
                    model.SetData(data);
        
                    return true;
                }
                catch (Exception)
                {
                    // Any failure while reading, deserializing or upgrading, including a missing
                    // upgrader, yields false instead of an exception.
                    return false;
                }
            }
            
            return false;
        }
        
        public bool StoreToFile(IUserDataModel model)
        {
            string path = Application.persistentDataPath + Path.DirectorySeparatorChar + model.Filename;
            
            using FileStream file = File.Create(path);
            BinaryFormatter formatter = new BinaryFormatter();
            
            formatter.Serialize(file, model.GetData());
            file.Close();
            
            // Exceptions from file creation or serialization propagate to the caller, so a
            // returned value is always true.
            return true;
        }

        public void DeleteFile(IUserDataModel model)
        {
            string path = Application.persistentDataPath + Path.DirectorySeparatorChar + model.Filename;
            
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        #endregion
    }
}
