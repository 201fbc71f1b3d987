/*
 * Shows a building's level as a text label drawn over a shadow copy of itself. It switches their
 * colours and the upgrade icons depending on whether the building can be upgraded and whether that
 * upgrade reaches a milestone.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Views
{
    public class BuildingUI : MonoBehaviour
    {
        [SerializeField] private TextMesh  _LevelShadow;
        [SerializeField] private TextMesh  _Level;
    
        [SerializeField] private Color[]   _NormalColors;
        [SerializeField] private Color[]   _CanUpgradeColors;
        [SerializeField] private Color[]   _CanUpgradeToMilestoneColors;

        [SerializeField] private GameObject _UpgradableIcon;
        [SerializeField] private GameObject _UpgradableMilestoneIcon;

        public BuildingUI()
        {
        }

        private void Awake()
        {
            // Both labels go on the Nodes sorting layer, with the shadow at order 1 beneath the
            // level text at order 2, so the text draws on top.
            _LevelShadow.GetComponent<MeshRenderer>().sortingLayerName = "Nodes";
            _LevelShadow.GetComponent<MeshRenderer>().sortingOrder     = 1;
            _Level.GetComponent<MeshRenderer>().sortingLayerName       = "Nodes";
            _Level.GetComponent<MeshRenderer>().sortingOrder           = 2;
        }

        public void SetLevel( int level ) 
        {
            _LevelShadow.text = level.ToString( );
            _Level.text       = level.ToString( );
        }

        /// <summary>
        /// Each colour array supplies the shadow colour at index 0 and the text colour at index 1,
        /// so each needs at least two entries. At most one of the two icons is shown, and neither
        /// is shown when the building cannot be upgraded.
        /// </summary>
        public void Change( bool isUpgradable, bool isMilestone ) 
        {
            if( isUpgradable )
            {
                if( isMilestone )
                {
                    _LevelShadow.color = _CanUpgradeToMilestoneColors[ 0 ];
                    _Level.color       = _CanUpgradeToMilestoneColors[ 1 ];
                    _UpgradableIcon.SetActive( false );
                    _UpgradableMilestoneIcon.SetActive( true );
                }
                else
                {
                    _LevelShadow.color = _CanUpgradeColors[ 0 ];
                    _Level.color       = _CanUpgradeColors[ 1 ];
                    _UpgradableIcon.SetActive( true );
                    _UpgradableMilestoneIcon.SetActive( false );
                }
            }
            else
            {
                _LevelShadow.color = _NormalColors[ 0 ];
                _Level.color       = _NormalColors[ 1 ];
                _UpgradableIcon.SetActive( false );
                _UpgradableMilestoneIcon.SetActive( false );
            }
        }
    }
}
