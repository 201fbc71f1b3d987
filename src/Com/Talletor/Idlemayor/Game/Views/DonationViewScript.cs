/*
 * Stores an integer id set through Setup, readable but privately set.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Views
{
    public class DonationViewScript : MonoBehaviour
    {
        public int Id { get; private set; }

        public void Setup(int id)
        {
            Id = id;
        }
    }
}
