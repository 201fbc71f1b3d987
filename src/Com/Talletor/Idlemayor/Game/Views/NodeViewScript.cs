/*
 * Keeps a grid cell's column and row so that a tapped node can report where it is, and ties the
 * GameObject's active state to whether the cell is unlocked. A locked cell stays hidden until
 * Unlock, and SetInfo writes its text label.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Views
{
    public class NodeViewScript : MonoBehaviour
    {
        public int Column { get; private set; }
        public int Row { get; private set; }

        [SerializeField]
        private TextMesh _InfoLabel;

        public void Setup(int column, int row, bool isUnlocked)
        {
            gameObject.SetActive(isUnlocked);
            Column = column;
            Row = row;
        }

        public void Unlock()
        {
            gameObject.SetActive(true);
        }

        public void SetInfo(string info)
        {
            _InfoLabel.text = info;
        }
    }
}
