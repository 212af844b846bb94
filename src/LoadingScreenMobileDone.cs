/*
 * On awake, starts the async load of the stored mobile target.
 */
using UnityEngine;

public class LoadingScreenMobileDone : MonoBehaviour
{
    void Awake()
    {
        LoadingScreen.CarregouCenaVaziaMobile();
    }
}
