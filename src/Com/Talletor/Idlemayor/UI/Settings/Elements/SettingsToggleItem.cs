/*
 * Implements a two-button on/off switch: the enable button is visible while the state is off, and
 * the disable button is visible while it is on. Setup resets the state to off and wires both
 * buttons so that each click flips the state, swaps which button is visible and passes the new
 * value to the callback.
 */
using System;
using Ralviria.Unity.UI.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Settings.Elements
{
	public class SettingsToggleItem : UIElementBase
	{
		[SerializeField] private Text _Label;
		[SerializeField] private Button _EnableButton;
		[SerializeField] private Button _DisableButton;

		private bool _State;

		public void Setup(string labelLocalizationKey, Action<bool> onChange)
		{
			LocalizationItem.AddStaticLabel(_Label, labelLocalizationKey);

			_State = false;
			_EnableButton.gameObject.SetActive(true);
			_EnableButton.onClick.AddListener(() =>
			{
				_State = true;
				_EnableButton.gameObject.SetActive(false);
				_DisableButton.gameObject.SetActive(true);
				onChange(_State);
			});

			_DisableButton.gameObject.SetActive(false);
			_DisableButton.onClick.AddListener(() =>
			{
				_State = false;
				_EnableButton.gameObject.SetActive(true);
				_DisableButton.gameObject.SetActive(false);
				onChange(_State);
			});
		}

		/// <summary>
		/// Applies a value without invoking the Setup callback, so showing a stored setting does
		/// not echo back as a change.
		/// </summary>
		public void SetState(bool state)
		{
			_State = state;
			_EnableButton.gameObject.SetActive(!_State);
			_DisableButton.gameObject.SetActive(state);
		}
	}
}
