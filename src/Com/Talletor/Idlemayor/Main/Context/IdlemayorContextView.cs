/*
 * Builds and starts the game's UI context for the scene. The view acts as a component locator: it
 * exposes prefabs and a log output assigned in the Inspector, plus helper components on the same
 * GameObject. In Start it creates the sound service, then initializes and starts an
 * IdlemayorContext that is handed this view.
 */
using Ralviria.Unity.Logging;
using Ralviria.Unity.UI.Context;
using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.UI.Services.Api;
using Ralviria.Unity.UI.Services.Impl;
using Com.Talletor.Idlemayor.Game.Resource.Utilities;
using Com.Talletor.Idlemayor.Main.Localization.Utilities;
using Com.Talletor.Idlemayor.Main.Resource.Utilities;
using Com.Talletor.Idlemayor.UI.Tutorial.Utilities;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Main.Context
{
    public class IdlemayorContextView : UIMVCContextView
    {
        [SerializeField] GameObject _MainViewPrefab;
        [SerializeField] GameObject _GameViewPrefab;
        [SerializeField] LogOutputCanvas _LogOutput;

        UISoundService _SoundService;

        public GameObject MainViewPrefab { get { return _MainViewPrefab; } }
        public GameObject GameViewPrefab { get { return _GameViewPrefab; } }
        public ILogOutput LogOutput { get { return _LogOutput; } }
        /// <summary>
        /// Each of these getters calls GetComponent on every access, so it returns null if that
        /// component is missing from this GameObject.
        /// </summary>
        public LocalizationUtil LocalizationUtil { get { return GetComponent<LocalizationUtil>(); } }
        public ResourceUtil ResourceUtil { get { return GetComponent<ResourceUtil>(); } }
        public GameResourceUtil GameResourceUtil { get { return GetComponent<GameResourceUtil>(); } }
        public TutorialDataLoader TutorialDataLoader { get { return GetComponent<TutorialDataLoader>(); } }
        public IUISceneObjectsModel SceneObjectsModel { get { return GetComponent<IUISceneObjectsModel>(); } }
        public IUISoundService SoundService { get { return _SoundService; } }

        private void Start()
        {
            // Created before InitContext, so SoundService is already set while the context
            // initializes and starts. Before Start runs, it returns null.
            _SoundService = new UISoundService(GetComponent<AudioSource>());

            InitContext(new IdlemayorContext(this, true));
            StartContext();
        }
    }
}
