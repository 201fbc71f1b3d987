/*
 * Displays one region's ground tile. Setup records its grid column and row and shows the
 * not-purchased sprite. SetTier stores the tier, and SetAsPurchased swaps in the purchased sprite.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Views
{
  public class RegionGroundScript : MonoBehaviour
  {
    [SerializeField] private TextMesh _InfoLabel;
    [SerializeField] private SpriteRenderer _GroundRenderer;
    [SerializeField] private Sprite _NotPurchasedSprite,_PurchasedSprite;
    
    public int Tier{ get; private set; }

    private int _Column,_Row;

    public void Setup(int column,int row)
    {
      _Column = column;
      _Row = row;

      _GroundRenderer.sprite = _NotPurchasedSprite;
    }
    public void SetTier(int tier)
    {
      Tier = tier;
      
      // The doubled braces are literal braces, so column 2, row 3, tier 1 produces the label
      // {2,3,1}.
      _InfoLabel.text = $"{{{_Column},{_Row},{Tier}}}";
    }
    
    public void SetAsPurchased()
    {
      _GroundRenderer.sprite = _PurchasedSprite;
    }
  }
}
