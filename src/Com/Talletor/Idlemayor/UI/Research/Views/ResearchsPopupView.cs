using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Ralviria.Unity.UI.Views;
using Ralviria.Unity.MVC.Models.Impl;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.UI.Common.Mediators;
using Com.Talletor.Idlemayor.UI.Common.Elements;
using Com.Talletor.Idlemayor.UI.Research.Elements;

namespace Com.Talletor.Idlemayor.UI.Research.Views 
{
	#region View
	
	/// <summary>
	/// List view of researches; the item ids are the numeric values of GameResearchTypes.
	/// </summary>
	public class ResearchsPopupView : UIPopupViewBase 
	{
		#region Variables

        #endregion

        #region Inspector Variables

        [SerializeField]
		private Button _CloseButton;
        
        [SerializeField]
        private UIList _ResearchItemList;
        
		#endregion
		
		#region Methods
		
		public void Initialize(UnityAction onCloseButtonClick, UnityAction<GameResearchTypes> onItemSelected)
		{	
			// Close Button
			_CloseButton.onClick.AddListener(onCloseButtonClick);
			
			// List
			_ResearchItemList.Initialize();
			// The list reports a long id, cast back to the enum, so ids must come from the enum
			// cast in AddResearchItem.
			_ResearchItemList.OnItemSelected += (targetId)=>
				{
					onItemSelected((GameResearchTypes)targetId);
				};
		}
		
		public void Uninitialize()
		{
			
		}
		
		public void AddResearchItem(GameResearchTypes research, string name, string effectDetail, string effectValue, 
            float progress, string totalEffect, GameObject iconPrefab)
		{
            var id = (long)research;

		    // Looking up an existing row by id makes adding the same research twice update that
		    // row instead of creating a duplicate.
		    var query = _ResearchItemList.Items.Find(o => ((ResearchItem)o).ItemId == id);
		    if(query == null)
		    {
		        var item = _ResearchItemList.CreatePrefabItem<ResearchItem>();
                item.Setup(id, name, effectDetail, effectValue, progress, totalEffect, iconPrefab);
            }
		    else
		    {
		        ((ResearchItem)query).Setup(id, name, effectDetail, effectValue, progress, totalEffect, iconPrefab);
		    }
		}
		
		#endregion
	}
	
	#endregion
}
