/*
 * List row for one research. Setup stores the id that the list uses for selection, writes the
 * name, effect and total texts, sizes the progress bar and adds an icon instance under the icon
 * container.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.Talletor.Idlemayor.UI.Common.Elements;

namespace Com.Talletor.Idlemayor.UI.Research.Elements 
{
	#region Element
	
	public class ResearchItem : UIBasicListItem
	{
		#region Variables



		#endregion
		
		#region Inspector Variables
		
		[SerializeField]
		private Text _NameLabel;

        [SerializeField]
        private Text _EffectDetailLabel;

        [SerializeField]
        private Text _EffectValueLabel;
        
        [SerializeField]
        private float _ProgressBarMinSize;
        
        [SerializeField]
        private float _ProgressBarMaxSize;

        [SerializeField]
        private Image _ProgressBarFill;

        [SerializeField]
        private Text _TotalEffectLabel;

        [SerializeField]
        private GameObject _IconContainer;

		#endregion

		#region Methods
		
		public void Setup(
            long id, 
            string name, 
            string effectDetail, 
            string effectValue, 
            float progress, 
            string totalEffect, 
            GameObject iconPrefab)
		{
            ItemId = id;

			_NameLabel.text = name;
            _EffectDetailLabel.text = effectDetail;
            _EffectValueLabel.text = effectValue;

            // Rebuilding these two labels' layouts now makes their sizes reflect the new text in
            // this frame, rather than at the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_EffectDetailLabel.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(_EffectValueLabel.rectTransform);

            // Linear interpolation between the serialized sizes: with min 20, max 220 and progress
            // 0.3, the width is 20 + 200 times 0.3 = 80. Progress outside 0 to 1 is not clamped.
            var size = _ProgressBarMinSize + (_ProgressBarMaxSize - _ProgressBarMinSize) * progress;
            _ProgressBarFill.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size);

            _TotalEffectLabel.text = totalEffect;

            Object.Instantiate(iconPrefab, _IconContainer.transform);
		}
		
		#endregion
	}
	
	#endregion
}
