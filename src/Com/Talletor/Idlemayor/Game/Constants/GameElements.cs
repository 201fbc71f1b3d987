/*
 * Names five kinds of game element, from building nodes to donations.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Constants
{
    public enum GameElements
    {
        BuildingNode,
        ResidentBlockNode,
        RegionPurchase,
        Problem,
        Donation
    }
}
