/*
 * Component that stores a guide content string and a GuideType.
 */
using System;
using UnityEngine;

public class GuideData : MonoBehaviour
{

    public string Content;
    public GuideType Type;
}
