/*
 * Unity component exposing a static, parameterless DecompressFile entry point.
 */
using UnityEngine;

public class LZMAUtil : MonoBehaviour {

    public static void DecompressFile()
    {
    }

}
