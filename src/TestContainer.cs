/*
 * Component that deactivates its own GameObject as soon as Awake runs.
 */
using UnityEngine;

public class TestContainer : MonoBehaviour
{
    public void Awake()
    {
        gameObject.SetActive(false);
    }
}
