/*
 * Node view for a resident block that holds a fixed array of house sprite slots. Init clears every
 * slot, and SetHouse fills one slot.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Views
{
  public class ResidentBlockViewScript : NodeViewScript
  {
    [SerializeField] private SpriteRenderer[] _HouseSprites;

    public void Init()
    {
      for(int i=0;i<_HouseSprites.Length;i++)
      {
        _HouseSprites[i].sprite = null;
      }
    }

    /// <summary>
    /// The slot indexes the array directly, so a slot outside the array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void SetHouse(int slot,Sprite sprite)
    {
      _HouseSprites[slot].sprite = sprite;
    }
    public Vector3 GetSlotWorldPosition(int slot)
    {
      return _HouseSprites[slot].gameObject.transform.position;
    }
  }
}
