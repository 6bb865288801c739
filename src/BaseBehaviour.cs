/*
 * Gives subclasses a time property that fetches this object's Timeline component on every read.
 */
using Chronos;
using UnityEngine;

public class BaseBehaviour : MonoBehaviour {
    
    public Timeline time {
        get {
            return GetComponent<Timeline>();
        }
    }

}
