using System;
using System.Collections.Generic;
using Ralviria.Unity.Web;
using UnityEngine;
using UnityEngine.Networking;

namespace Ralviria.Unity.Resource
{
	/// <summary>
	/// Loads web textures through the WebManager and keeps them, and the sprites made of them, by
	/// url. Callbacks are kept per requester apart from the download, so a requester can drop its
	/// callbacks while the texture still loads for the others.
	/// </summary>
	public static class ResourceManager
	{
		/// <summary>
		/// Callbacks of one requester waiting for a url.
		/// </summary>
		private class WebTextureCallbacks
		{
			public string Url;
			public Action<string, Texture2D> OnLoaded;
			public Action<string> OnFailed;
			public object Requester;
		}

		#region Fields

		private static Dictionary<string, Texture2D> _Textures = new Dictionary<string, Texture2D>();
		private static Dictionary<string, Sprite> _Sprites = new Dictionary<string, Sprite>();

		/// <summary>
		/// Urls being loaded, with whether a sprite is to be made of the texture.
		/// </summary>
		private static Dictionary<string, bool> _Loading = new Dictionary<string, bool>();
		private static HashSet<string> _FailedUrls = new HashSet<string>();
		private static List<WebTextureCallbacks> _Callbacks = new List<WebTextureCallbacks>();

		#endregion

		#region Methods

		/// <summary>
		/// The sprite of the url, or null when none is kept.
		/// </summary>
		public static Sprite TryGetSprite(string url)
		{
			Sprite sprite;
			_Sprites.TryGetValue(url, out sprite);

			return sprite;
		}

		public static Sprite GetSprite(string url)
		{
			return _Sprites[url];
		}

		/// <summary>
		/// A kept texture is handed to onLoaded at once (Loaded). A url that failed before answers
		/// LoadFailed without a callback, unless autoRetry asks to load it again. Otherwise the
		/// callbacks wait for the load (Loading).
		/// </summary>
		public static WebResourceState LoadWebTexture(string url, bool createSprite, bool autoRetry, Action<string, Texture2D> onLoaded, Action<string> onFailed, object requester)
		{
			Texture2D texture;

			if (_Textures.TryGetValue(url, out texture))
			{
				if (createSprite && !_Sprites.ContainsKey(url))
				{
					_Sprites.Add(url, CreateSprite(texture));
				}

				onLoaded(url, texture);

				return WebResourceState.Loaded;
			}

			if (_FailedUrls.Contains(url) && !autoRetry)
			{
				return WebResourceState.LoadFailed;
			}

			_Callbacks.Add(new WebTextureCallbacks { Url = url, OnLoaded = onLoaded, OnFailed = onFailed, Requester = requester });

			if (_Loading.ContainsKey(url))
			{
				_Loading[url] |= createSprite;
			}
			else
			{
				_Loading.Add(url, createSprite);
				_FailedUrls.Remove(url);

				WebManager.GetTexture(url, (request, text) => OnWebTextureLoaded(url, request), (request, text) => OnWebTextureFailed(url));
			}

			return WebResourceState.Loading;
		}

		public static void CancelWebTextureCallbacksFromRequester(object requester)
		{
			_Callbacks.RemoveAll(callbacks => callbacks.Requester == requester);
		}

		private static Sprite CreateSprite(Texture2D texture)
		{
			return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}

		private static void OnWebTextureLoaded(string url, UnityWebRequest request)
		{
			Texture2D texture = DownloadHandlerTexture.GetContent(request);
			_Textures.Add(url, texture);

			if (_Loading[url])
			{
				_Sprites.Add(url, CreateSprite(texture));
			}

			_Loading.Remove(url);

			foreach (WebTextureCallbacks callbacks in TakeCallbacks(url))
			{
				callbacks.OnLoaded(url, texture);
			}
		}

		private static void OnWebTextureFailed(string url)
		{
			_Loading.Remove(url);
			_FailedUrls.Add(url);

			foreach (WebTextureCallbacks callbacks in TakeCallbacks(url))
			{
				callbacks.OnFailed(url);
			}
		}

		private static List<WebTextureCallbacks> TakeCallbacks(string url)
		{
			List<WebTextureCallbacks> urlCallbacks = _Callbacks.FindAll(callbacks => callbacks.Url == url);
			_Callbacks.RemoveAll(callbacks => callbacks.Url == url);

			return urlCallbacks;
		}

		#endregion
	}
}
