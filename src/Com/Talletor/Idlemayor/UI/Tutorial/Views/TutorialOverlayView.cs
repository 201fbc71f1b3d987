/*
 * Runs a tutorial overlay made of these parts: a dimming mask with a circle or rectangle hole plus
 * side masks, a text panel and head that slide in, an optional image, a pointer that rotates
 * around a target, an input blocker and a continue button. Initialize must run first, because it
 * hooks the continue callback, hides every part and records the sizes that later mask sizing
 * builds on. Each part is shown and hidden on its own. Animated parts kill earlier DOTween tweens
 * on the same target before starting, so a repeated call restarts cleanly. World targets are
 * turned into overlay-local points through Camera.main.
 */
using Ralviria.Unity.Localization;
using Ralviria.Unity.UI.Utilities;
using Ralviria.Unity.UI.Views;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Tutorial.Views
{
	public class TutorialOverlayView : UIViewBase
	{
		/// <summary>
		/// Seconds for the mask fade in and out, and for the scale-in from twice size.
		/// </summary>
		private const float MASK_FADE_DURATION = 0.25f;
		/// <summary>
		/// Alpha that every mask image fades up to; each show first resets alpha to zero.
		/// </summary>
		private const float MASK_VISIBLE_ALPHA = 0.654902f;
		private const float TEXT_SLIDE_DURATION = 0.2f;
		/// <summary>
		/// On show this delays the text slide, and on hide it delays the head slide, so the head
		/// leads in and trails out.
		/// </summary>
		private const float TEXT_SLIDE_DELAY = 0.1f;

		[SerializeField] private RectTransform _Blocker;
		[SerializeField] private RectTransform _MaskContainer;
		[SerializeField] private Image _CircleMask;
		[SerializeField] private Image _RectangleMask;
		/// <summary>
		/// Faded together with whichever hole mask is active; their tweens are killed and restarted
		/// on every show and hide.
		/// </summary>
		[SerializeField] private Image[] _SideMasks;
		[SerializeField] private Image _Image;
		[SerializeField] private RectTransform _ImageContainer;
		[SerializeField] private RectTransform _TextContainer;
		[SerializeField] private Text _Text;
		[SerializeField] private RectTransform _HeadContainer;
		[SerializeField] private RectTransform _PointerContainer;
		[SerializeField] private RectTransform _Pointer;
		[SerializeField] private Button _ContinueButton;
		[SerializeField] private Text _ContinueText;
		[SerializeField] private Text _ContinueTextShadow;

		/// <summary>
		/// Kept so Uninitialize removes the same delegate that Initialize added.
		/// </summary>
		private UnityAction _OnContinueButton;

		/// <summary>
		/// Mask container size captured once in Initialize; ShowMaskOnCenter restores it, and
		/// ShowMask adjusts it by the difference in hole size.
		/// </summary>
		private Rect _MaskContainerInitialRect;
		/// <summary>
		/// Taken from the circle mask only, but used as the baseline hole size for both shapes in
		/// ShowMask.
		/// </summary>
		private Rect _MaskInitialRect;

		#region Init

		/// <summary>
		/// Call before any other method, since the rects used for mask sizing stay zero until this
		/// runs. The continue text and its shadow are registered under the same key so they always
		/// read alike.
		/// </summary>
		public void Initialize(UnityAction onContinueButton)
		{
            _ViewLocalizedItem.AddStaticLabel(_ContinueText, "tutorial_continue_button", false);
            _ViewLocalizedItem.AddStaticLabel(_ContinueTextShadow, "tutorial_continue_button", false);

            _OnContinueButton = onContinueButton;
			_ContinueButton.onClick.AddListener(_OnContinueButton);

			_Blocker.gameObject.SetActive(false);
			_MaskContainer.gameObject.SetActive(false);
			_TextContainer.gameObject.SetActive(false);
			_ImageContainer.gameObject.SetActive(false);
			_HeadContainer.gameObject.SetActive(false);
			_PointerContainer.gameObject.SetActive(false);
			_ContinueButton.gameObject.SetActive(false);

			// Later sizing is relative to these values, so changing the prefab layout changes the
			// hole math.
			_MaskContainerInitialRect = _MaskContainer.rect;
			_MaskInitialRect = _CircleMask.rectTransform.rect;
		}

		/// <summary>
		/// Detaches only the continue listener; visibility and running tweens are left untouched.
		/// </summary>
		public void Uninitialize()
		{
			_ContinueButton.onClick.RemoveListener(_OnContinueButton);
		}

		#endregion

		#region Text

		/// <summary>
		/// Each panel is activated, snapped off-screen left (text at x -720, head at x -200, y
		/// kept) and slid to x 0 with OutCubic.
		/// </summary>
		public void ShowText(string text)
		{
			_Text.text = text;

            _TextContainer.gameObject.SetActive(true);

            // Killing by target stops a running HideText slide before its OnComplete can
            // deactivate the panel during the show.
            DOTween.Kill(_TextContainer);
			_TextContainer.anchoredPosition = new Vector3(-720, _TextContainer.anchoredPosition.y);
			_TextContainer.DOAnchorPos(new Vector2(0, _TextContainer.anchoredPosition.y), TEXT_SLIDE_DURATION)
				.SetEase(Ease.OutCubic)
				.SetDelay(TEXT_SLIDE_DELAY);

			_HeadContainer.gameObject.SetActive(true);

			DOTween.Kill(_HeadContainer);
			_HeadContainer.anchoredPosition = new Vector2(-200, _HeadContainer.anchoredPosition.y);
			_HeadContainer.DOAnchorPos(new Vector2(0, _HeadContainer.anchoredPosition.y), TEXT_SLIDE_DURATION)
				.SetEase(Ease.OutCubic);
		}

		/// <summary>
		/// Mirror of ShowText: the text leaves at once and the head after the delay, and each panel
		/// deactivates only when its own slide completes.
		/// </summary>
		public void HideText()
		{
			DOTween.Kill(_TextContainer);
			_TextContainer.DOAnchorPos(new Vector2(-720, _TextContainer.anchoredPosition.y), TEXT_SLIDE_DURATION)
				.SetEase(Ease.OutCubic)
				.OnComplete(() => {
					_TextContainer.gameObject.SetActive(false);
				});

			DOTween.Kill(_HeadContainer);
			_HeadContainer.DOAnchorPos(new Vector2(-200, _HeadContainer.anchoredPosition.y), TEXT_SLIDE_DURATION)
				.SetEase(Ease.OutCubic)
				.SetDelay(TEXT_SLIDE_DELAY)
				.OnComplete(() => {
					_HeadContainer.gameObject.SetActive(false);
				});
		}

		#endregion

		#region Image

		public void ShowImage(Sprite sprite)
		{
			_ImageContainer.gameObject.SetActive(true);

			_Image.sprite = sprite;
		}

		public void HideImage()
		{
			_ImageContainer.gameObject.SetActive(false);
		}

		#endregion

		#region Blocker

		public void ShowBlocker(bool state)
		{
			_Blocker.gameObject.SetActive(state);
		}

		#endregion

		#region Continue

		public void ShowContinueButton(bool state)
		{
			_ContinueButton.gameObject.SetActive(state);
		}

		#endregion

		#region All

		/// <summary>
		/// Deactivates every part at once, with no animation and no tween kills, unlike the
		/// individual Hide methods.
		/// </summary>
		public void HideAll()
		{
			_Blocker.gameObject.SetActive(false);
			_MaskContainer.gameObject.SetActive(false);
			_ImageContainer.gameObject.SetActive(false);
			_TextContainer.gameObject.SetActive(false);
			_HeadContainer.gameObject.SetActive(false);
			_PointerContainer.gameObject.SetActive(false);
			_ContinueButton.gameObject.SetActive(false);
		}

        #endregion

        #region Mask

        /// <summary>
        /// Places the mask at the overlay origin with the container's initial size. The scale
        /// starts at twice the target and shrinks over MASK_FADE_DURATION; for example, scale 1.5
        /// goes from 3 to 1.5 while the masks fade in.
        /// </summary>
        public void ShowMaskOnCenter(bool isCircle, float scale)
		{
			_MaskContainer.gameObject.SetActive(true);

			_MaskContainer.sizeDelta = new Vector2(_MaskContainerInitialRect.width, _MaskContainerInitialRect.height);

			_MaskContainer.anchoredPosition = default(Vector2);

			_MaskContainer.transform.localScale = new Vector3(2.0f * scale, 2.0f * scale, 2.0f * scale);
			_MaskContainer.transform.DOScale(new Vector3(scale, scale, scale), MASK_FADE_DURATION);

			// Only one hole image is left active, and HideMask relies on that to choose which
			// image to fade.
			if (isCircle)
			{
				DOTween.Kill(_RectangleMask);
				_RectangleMask.gameObject.SetActive(false);

				DOTween.Kill(_CircleMask);
				_CircleMask.gameObject.SetActive(true);

				_CircleMask.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				_CircleMask.DOFade(MASK_VISIBLE_ALPHA, MASK_FADE_DURATION);
			}
			else
			{
				DOTween.Kill(_CircleMask);
				_CircleMask.gameObject.SetActive(false);

				DOTween.Kill(_RectangleMask);
				_RectangleMask.gameObject.SetActive(true);

				_RectangleMask.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				_RectangleMask.DOFade(MASK_VISIBLE_ALPHA, MASK_FADE_DURATION);
			}

			for (int i = 0; i < _SideMasks.Length; ++i)
			{
				DOTween.Kill(_SideMasks[i]);
				_SideMasks[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				_SideMasks[i].DOFade(MASK_VISIBLE_ALPHA, MASK_FADE_DURATION);
			}
		}

		/// <summary>
		/// Puts the hole over a world target, with the hole sized width by height.
		/// </summary>
		public void ShowMask(Vector3 targetWorldPosition, bool isCircle, float width, float height)
		{
			Vector3 screenPosition = Camera.main.WorldToScreenPoint(targetWorldPosition);

			Vector2 screenMaskPosition;
			// Converts the projected screen point into this view's local space; the result is used
			// directly as the container's anchoredPosition.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, screenPosition, Camera.main, out screenMaskPosition);

			_MaskContainer.gameObject.SetActive(true);

			// Keeps the container's margin around the hole and swaps in the new hole size. For
			// example, a 2000x2000 container with a 200x200 circle and a 300x100 target becomes
			// 2100x1900.
			_MaskContainer.sizeDelta = new Vector2(_MaskContainerInitialRect.width - _MaskInitialRect.width + width, _MaskContainerInitialRect.height - _MaskInitialRect.height + height);

			_MaskContainer.anchoredPosition = screenMaskPosition;

			// Always scales from 2 to 1; there is no scale parameter here, unlike
			// ShowMaskOnCenter.
			_MaskContainer.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
			_MaskContainer.transform.DOScale(Vector3.one, MASK_FADE_DURATION);

			if (isCircle)
			{
				DOTween.Kill(_RectangleMask);
				_RectangleMask.gameObject.SetActive(false);

				DOTween.Kill(_CircleMask);
				_CircleMask.gameObject.SetActive(true);

				_CircleMask.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				_CircleMask.DOFade(MASK_VISIBLE_ALPHA, MASK_FADE_DURATION);
			}
			else
			{
				DOTween.Kill(_CircleMask);
				_CircleMask.gameObject.SetActive(false);

				DOTween.Kill(_RectangleMask);
				_RectangleMask.gameObject.SetActive(true);

				_RectangleMask.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				_RectangleMask.DOFade(MASK_VISIBLE_ALPHA, MASK_FADE_DURATION);
			}

			for (int i = 0; i < _SideMasks.Length; ++i)
			{
				DOTween.Kill(_SideMasks[i]);
				_SideMasks[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				_SideMasks[i].DOFade(MASK_VISIBLE_ALPHA, MASK_FADE_DURATION);
			}
		}

		/// <summary>
		/// Fades the circle if it is active, otherwise the rectangle, and deactivates the container
		/// when that fade ends. Side masks fade over the same time with no callback.
		/// </summary>
		public void HideMask()
		{
			if (_CircleMask.gameObject.activeSelf)
			{
				DOTween.Kill(_CircleMask);
				_CircleMask.DOFade(0.0f, MASK_FADE_DURATION).OnComplete(() => {
					_MaskContainer.gameObject.SetActive(false);
				});
			}
			else
			{
				DOTween.Kill(_RectangleMask);
				_RectangleMask.DOFade(0.0f, MASK_FADE_DURATION).OnComplete(() => {
					_MaskContainer.gameObject.SetActive(false);
				});
			}

			for (int i = 0; i < _SideMasks.Length; ++i)
			{
				DOTween.Kill(_SideMasks[i]);
				_SideMasks[i].DOFade(0.0f, MASK_FADE_DURATION);
			}
		}

		#endregion

		#region Pointer

		public void ShowPointerOnCenter(bool flip, float distance, float angle, bool animate)
		{
			_PointerContainer.gameObject.SetActive(true);

			_PointerContainer.anchoredPosition = default(Vector2);

			SetupPointer(flip, distance, angle, animate);
		}

		/// <summary>
		/// Projects the target the same way ShowMask does and puts the pointer's pivot there.
		/// </summary>
		public void ShowPointer(Vector3 targetWorldPosition, bool flip, float distance, float angle, bool animate)
		{
			Vector3 screenPosition = Camera.main.WorldToScreenPoint(targetWorldPosition);

			Vector2 screenPointerPosition;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, screenPosition, Camera.main, out screenPointerPosition);

			_PointerContainer.gameObject.SetActive(true);

			_PointerContainer.anchoredPosition = screenPointerPosition;

			SetupPointer(flip, distance, angle, animate);
		}

		public void HidePointer()
		{
			_PointerContainer.gameObject.SetActive(false);

			UIAutoBounceScript.Remove(_Pointer.gameObject);
		}

		/// <summary>
		/// The container turns angle degrees about z and the pointer sits distance units along the
		/// container's local y, so it circles the pivot. For example, angle 90 with distance 100
		/// puts it 100 units left of the pivot. flip mirrors only the x axis.
		/// </summary>
		private void SetupPointer(bool flip, float distance, float angle, bool animate)
		{
			_PointerContainer.rotation = Quaternion.Euler(0.0f, 0.0f, angle);

			_Pointer.anchoredPosition = new Vector2(0.0f, distance);

			if (flip)
			{
				_Pointer.localScale = new Vector2(-1.0f, 1.0f);
			}
			else
			{
				_Pointer.localScale = new Vector2(1.0f, 1.0f);
			}

			if (animate)
			{
				// The component is fetched after Add, so its duration and height are set back to 1
				// second and 30 units on every call.
				UIAutoBounceScript.Add(_Pointer.gameObject);

				UIAutoBounceScript script = _Pointer.GetComponent<UIAutoBounceScript>();
				script.BounceDuration = 1.0f;
				script.BounceHeight = 30.0f;
			}
			else
			{
				UIAutoBounceScript.Remove(_Pointer.gameObject);
			}
		}

		#endregion
	}
}
