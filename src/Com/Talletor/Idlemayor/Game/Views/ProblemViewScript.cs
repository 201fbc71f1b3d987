/*
 * Unity component that stores a problem's id and can mirror the view horizontally.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.Game.Views
{
  public class ProblemViewScript : MonoBehaviour
  {
    public int Id { get; private set; }
    public GameObject Container{get{return _Container;}}

    [SerializeField] private GameObject _Container;
    public void Setup(int id,bool flip)
    {
      Id = id;
      // A false flip leaves the current scale unchanged and does not undo an earlier flip.
      if(flip)
      {
        transform.localScale = new Vector3(-1,1,1);
      }
    }
  }
}
