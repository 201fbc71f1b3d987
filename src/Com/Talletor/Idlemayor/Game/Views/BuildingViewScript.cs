/*
 * Extends NodeViewScript with a BuildingUI reference, which is set through Init and read through
 * UI.
 */
using UnityEngine;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Tutorial.Constants;

namespace Com.Talletor.Idlemayor.Game.Views
{
    public class BuildingViewScript : NodeViewScript
    {
        public BuildingViewScript()
        {
        }

        /// <summary>
        /// Stays null until Init is called.
        /// </summary>
        public BuildingUI UI { get; private set; }

        public void Init( BuildingUI ui )
        {
            UI = ui;
        }
    }
}
