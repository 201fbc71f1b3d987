/*
 * Holds a vertical list built from a prefab in Initialize. Each added research row is a
 * ResearchItem whose id is the research value, and the list's selection callback casts that id
 * back to the research type for the caller. Initialize must run before AddResearchItem,
 * ClearResearchList or GetListWorldPosition, since they all use the list it creates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.UI.Common.Elements;
using Com.Talletor.Idlemayor.UI.Research.Elements;

namespace Com.Talletor.Idlemayor.UI.Research.Views 
{
	#region View
	
	public class ResearchsPopupView : UIPopupViewBase 
	{
		[SerializeField] private Text _Title;
		[SerializeField] private Button _CloseButton;
		[SerializeField] private RectTransform _ListPlaceholder;
		[SerializeField] private GameObject _ListPrefab;
		[SerializeField] private GameObject _ListItemPrefab;
		[SerializeField] private float _ListTopSpacing;
		[SerializeField] private float _ListItemPadding;
		
		private UIBasicList _List;
		
		public void Initialize(UnityEngine.Events.UnityAction onCloseButtonClickListener, UnityEngine.Events.UnityAction<GameResearchTypes> onItemSelectedListener)
		{
			_ViewLocalizedItem.AddStaticLabel(_Title, "researchspopup_title");

			_CloseButton.onClick.AddListener(onCloseButtonClickListener);

			_List = CreateElementWithPlaceholder<UIBasicList>(_ListPrefab, _ListPlaceholder);
			_List.SetupAsVertical(v => onItemSelectedListener((GameResearchTypes)v));
		}

		public void Uninitialize()
		{
			
		}

		public void ClearResearchList()
		{
			_List.ClearItems();
		}

		public void AddResearchItem(GameResearchTypes research, string name, string effectDetail, string effectValue, float progress, string totalEffect, GameObject iconPrefab)
		{
			// Top spacing is added only before the first row, and padding after every row, so
			// three rows give one top space and three bottom spaces.
			if (_List.ItemCount == 0)
			{
				_List.AddSpaceToTop(_ListTopSpacing);
			}
			
			var researchItem = CreateElement<ResearchItem>(_ListItemPrefab, _List.Content.transform);
			researchItem.Setup((int)research, name, effectDetail, effectValue, progress, totalEffect, iconPrefab);
			_List.AddItem(researchItem);
			_List.AddSpaceToBottom(_ListItemPadding);
		}
		
		public Vector3 GetListWorldPosition()
		{
			// This uses the first row, so the list must hold at least one item.
			var item = (RectTransform)_List.GetItem(0).transform;
			return item.TransformPoint(item.rect.center);
		}
	}
	
	#endregion
}
