/*
 * Unity event handler delegate that receives the GameObject the event concerns.
 */
using UnityEngine;
public delegate void EventTrigerHander(GameObject go);
