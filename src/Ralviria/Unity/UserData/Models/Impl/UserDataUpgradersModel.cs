/*
 * Registry of upgrade steps for each model type. Each delegate converts a UserDataVO from one
 * version to the next, and a delegate's list index is the version it upgrades from. AddUpgrader
 * must be called in version order starting at 0, and GetUpgrader returns the step for a given type
 * and stored version.
 */
using System;
using System.Collections.Generic;
using Ralviria.Unity.UserData.Models.VO;

namespace Ralviria.Unity.UserData.Models.Impl
{
    public class UserDataUpgradersModel
    {
        public delegate UserDataVO UpgradeUserDataDelegate(UserDataVO data);
        
        
        
        #region Fields

        private Dictionary<Type, List<UpgradeUserDataDelegate>> _Upgraders;
        
        #endregion
        
        
        #region Constructors
        
        public UserDataUpgradersModel()
        {
            _Upgraders = new Dictionary<Type, List<UpgradeUserDataDelegate>>();
        }
        
        #endregion
        
        
        #region Methods
        
        public void AddUpgrader(Type type, int version, UpgradeUserDataDelegate upgrader)
        {
            List<UpgradeUserDataDelegate> upgraders;
            
            if (!_Upgraders.TryGetValue(type, out upgraders))
            {
                upgraders = new List<UpgradeUserDataDelegate>();
                
                _Upgraders.Add(type, upgraders);
            }
            
            // Example: with steps for versions 0 and 1 registered, Count is 2, so only version 2
            // is accepted next; a skipped or repeated version throws.
            if (upgraders.Count != version)
            {
                throw new Exception("Please add all data upgraders in order and with out skipping versions");
            }
            
            upgraders.Add(upgrader);
        }

        public UpgradeUserDataDelegate GetUpgrader(Type type, uint version)
        {
            // Throws KeyNotFoundException for an unregistered type and ArgumentOutOfRangeException
            // when no step exists for that version.
            return _Upgraders[type][(int)version];
        }
        
        #endregion
    }
}
