/*
 * Reports on awake that this scene has loaded, starting the fade-out.
 */
using UnityEngine;

public class LoadingScreenDone : MonoBehaviour
{
    void Awake()
    {
        LoadingScreen.CarregouCenaAtual();
    }
}
