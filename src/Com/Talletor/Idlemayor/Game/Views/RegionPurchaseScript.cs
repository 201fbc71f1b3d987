/*
 * Displays a purchase panel for one region tier, with its name, price and unlock level. Setup
 * resets the panel to locked by showing only the locked content. Unlock switches to the unlocked
 * content, and UpdatePrice rewrites the price label.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Views
{
  public class RegionPurchaseScript : MonoBehaviour
  {
    [SerializeField] private TextMesh _Name;
    [SerializeField] private TextMesh _InfoLabel,_PriceLabel,_UnlockLevelLabel;
    [SerializeField] private GameObject _LockedContent,_UnlockedContent;

    public int Tier{ get; private set; }
    public bool IsUnlocked{ get; private set; }
    public GameObject LockedContent{get{return _LockedContent;}}

    /// <summary>
    /// The price arrives already formatted as a string, while the unlock level is converted with
    /// ToString.
    /// </summary>
    public void Setup(int tier,string name,string price,int unlockLevel)
    {
      Tier = tier;
      IsUnlocked = false;

      _Name.text = name;
      _PriceLabel.text = price;
      _UnlockLevelLabel.text = unlockLevel.ToString();
      
      // Calling Setup again also relocks a panel that had been unlocked.
      _LockedContent.SetActive(true);
      _UnlockedContent.SetActive(false);
    }

    public void Unlock()
    {
      IsUnlocked = true;
      
      _LockedContent.SetActive(false);
      _UnlockedContent.SetActive(true);
    }

    public void UpdatePrice(string price)
    {
      _PriceLabel.text = price;
    }
  }
}
