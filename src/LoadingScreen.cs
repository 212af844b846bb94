/*
 * Shows a full-screen loading image with an optional progress bar while switching scenes, fading
 * it in before a load and out after one. A static entry point starts a switch. On desktop and web
 * player it fades in through iTween and then loads the target. On Android and iPhone it fades into
 * the cenaVazia scene, whose LoadingScreenMobileDone starts an async load of the stored target.
 * Scenes holding LoadingScreenDone report arrival, which fades the image out and finally sets
 * cenaPronta.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour
{
    public string cenaVazia;

    public Texture2D imagemLoading;
    public Texture2D progressBar;
    public Texture2D progressBarBackground;
    public bool ocultarBarra;
    public Rect rProgressBar;
    public Rect rProgressBackground;
    public float tempoFade = 1;
    public bool keepAspectRatio = true;
    public bool centBarHor = true;
    public bool streamWebPlayer = true;

    /// <summary>
    /// Static flag other code can poll: cleared when a switch starts, and set only once the
    /// fade-out has finished or, with no instance, as soon as the new scene reports in.
    /// </summary>
    public static bool cenaPronta;

    private static LoadingScreen instance;
    public static LoadingScreen Instance
    {
        get { return instance; }
    }

    private string sceneToLoad;
    private string cenaEscolhida;
    private bool cenaCarregada;
    private bool mostrarStatusLoading;
    private bool mostrarBarraLoading;
    private float guiAlpha;
    private GameObject objetoFilhoGUI;
    private AsyncOperation async;
    private Rect rectFinalProgressBar;
    private Rect rectFinalProgressBarBackground;

    void Start()
    {
        instance = this;

        mostrarStatusLoading = false;
        mostrarBarraLoading = false;
        // The x is derived so the bar is centered: a 1024-pixel screen and a scaled width of 400
        // give x = 512 - 200 = 312.
        if (centBarHor)
        {
            rectFinalProgressBar = new Rect(Screen.width/2 - Utils.ScaleWidth(rProgressBar.width)/2, Utils.ScaleHeight(rProgressBar.y),
                                            Utils.ScaleWidth(rProgressBar.width),
                                            Utils.ScaleHeight(rProgressBar.height));
            rectFinalProgressBarBackground = new Rect(Screen.width/2 - Utils.ScaleWidth(rProgressBackground.width)/2, Utils.ScaleHeight(rProgressBackground.y),
                                                      Utils.ScaleWidth(rProgressBackground.width),
                                                      Utils.ScaleHeight(rProgressBackground.height));
        }
        else
        {
            rectFinalProgressBar = new Rect(Utils.ScaleWidth(rProgressBar.x), Utils.ScaleHeight(rProgressBar.y),
                                            Utils.ScaleWidth(rProgressBar.width),
                                            Utils.ScaleHeight(rProgressBar.height));
            rectFinalProgressBarBackground = new Rect(Utils.ScaleWidth(rProgressBackground.x), Utils.ScaleHeight(rProgressBackground.y),
                                                      Utils.ScaleWidth(rProgressBackground.width),
                                                      Utils.ScaleHeight(rProgressBackground.height));
        }
    }

    void OnGUI()
    {
        // A lower depth draws over other OnGUI scripts, keeping this screen on top.
        GUI.depth = -1000;

        // Drawing continues through the fade-out, since cenaCarregada turns true only when that
        // fade completes.
        if (!cenaCarregada)
        {
            // The tweened alpha fades the image and the bar together.
            GUI.color = new Color(1, 1, 1, guiAlpha);
            if (imagemLoading != null)
            {
                if (!keepAspectRatio)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), imagemLoading);
                }
                else
                {
                    GUI.DrawTexture(Utils.RectTelaInteiraProporcionalCortando(imagemLoading), imagemLoading);
                }
            }

            if (ocultarBarra)
            {
                return;
            }

            if (progressBarBackground != null)
            {
                GUI.DrawTexture(rectFinalProgressBarBackground, progressBarBackground);
            }

            if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
            {
                if (mostrarStatusLoading)
                {
                    // While the target is still streaming, the bar grows with stream progress:
                    // 0.25 of a 400-pixel bar draws 100 pixels.
                    float width = Application.GetStreamProgressForLevel(sceneToLoad)*rectFinalProgressBar.width;

                    if (progressBar != null)
                    {
                        GUI.DrawTexture(new Rect(rectFinalProgressBar.x, rectFinalProgressBar.y, width, rectFinalProgressBar.height), progressBar);
                    }

                    if (Application.CanStreamedLevelBeLoaded(sceneToLoad))
                    {
                        // The flag is cleared before loading so that later OnGUI calls, which can
                        // run several times per frame, do not start the load again.
                        mostrarStatusLoading = false;
                        Application.LoadLevel(sceneToLoad);
                    }
                }
                else
                {
                    if (progressBar != null)
                    {
                        GUI.DrawTexture(rectFinalProgressBar, progressBar);
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (mostrarBarraLoading)
                {
                    if (progressBarBackground != null)
                    {
                        GUI.DrawTexture(rectFinalProgressBarBackground, progressBarBackground);
                    }

                    // async is set by now because StartCoroutine runs the coroutine up to its
                    // first yield, assigning it before mostrarBarraLoading is turned on.
                    float width = async.progress*rectFinalProgressBar.width;

                    if (progressBar != null)
                    {
                        GUI.DrawTexture(new Rect(rectFinalProgressBar.x, rectFinalProgressBar.y, width, rectFinalProgressBar.height), progressBar);
                    }
                }
            }
            else
            {
                if (progressBar != null)
                {
                    GUI.DrawTexture(rectFinalProgressBar, progressBar);
                }
            }
        }
    }

    private void CenaTerminouCarregar()
    {
        cenaCarregada = true;
        cenaPronta = true;
    }

    private void CarregandoOutraCena()
    {
        PlayerPrefs.Save();
        if (streamWebPlayer && (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer))
        {
            if (Application.CanStreamedLevelBeLoaded(sceneToLoad))
            {
                Application.LoadLevel(sceneToLoad);
            }
            else
            {
                // OnGUI then shows stream progress and performs the load once the level is
                // available.
                mostrarStatusLoading = true;
            }
        }
        else
        {
            Application.LoadLevel(sceneToLoad);
        }
    }

    void FadeGUI(float valorInicio, float valorFinal, float tempo, string metodoFinal)
    {
        // iTween tweens linearly between the two values over tempo seconds, calling MudandoAlpha
        // on each update and then the method named by metodoFinal on this object; these methods
        // are found by name, so renaming them breaks the sequence.
        iTween.ValueTo(gameObject, iTween.Hash("from", valorInicio, "to", valorFinal, "time", tempo, "easetype", iTween.EaseType.linear, "onupdate", "MudandoAlpha", "oncompletetarget", gameObject, "oncomplete", metodoFinal));
    }

    void MudandoAlpha(float novoAlpha)
    {
        guiAlpha = novoAlpha;
    }

    private void CarregarCenaDiferenteB(string novaCena)
    {
        // Resetting both flags makes OnGUI draw again, fading the image in before
        // CarregandoOutraCena loads the scene.
        cenaCarregada = false;
        cenaPronta = false;
        sceneToLoad = novaCena;
        FadeGUI(0, 1, tempoFade, "CarregandoOutraCena");
    }

    private void CarregouCenaAtualB()
    {
        cenaCarregada = false;
        cenaPronta = false;
        // Fades from opaque to transparent; the image stays drawn until CenaTerminouCarregar sets
        // cenaCarregada.
        FadeGUI(1, 0, tempoFade, "CenaTerminouCarregar");
    }

    /// <summary>
    /// Unlike the desktop path, no fade runs here; the async load starts at once.
    /// </summary>
    private void CarregarCenaDiferenteMobile(string novaCena)
    {
        cenaCarregada = false;
        cenaPronta = false;
        sceneToLoad = novaCena;
        MostrarLoadingReal();
    }

    public void MostrarLoadingReal()
    {
        StartCoroutine(CarregarCenaDiferenteMobileEnumerator());
        mostrarBarraLoading = true;
    }

    IEnumerator CarregarCenaDiferenteMobileEnumerator()
    {
        async = Application.LoadLevelAsync(sceneToLoad);
        yield return async;
        // Runs only after the async load completes; the bar is then turned off.
        PlayerPrefs.Save();
        mostrarBarraLoading = false;
    }

    public static void CarregarCenaDiferente(string novaCena)
    {
        if (Instance != null)
        {
            // On mobile the target is stored and the fade leads to cenaVazia first; the real load
            // starts from there.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Instance.cenaEscolhida = novaCena;
                Instance.CarregarCenaDiferenteB(Instance.cenaVazia);
            }
            else
            {
                Instance.CarregarCenaDiferenteB(novaCena);
            }
        }
        else
        {
            // Without an instance the scene loads directly, with no fade.
            PlayerPrefs.Save();
            cenaPronta = false;
            Application.LoadLevel(novaCena);
        }
    }

    public static void CarregouCenaAtual()
    {
        if (Instance != null)
        {
            Instance.CarregouCenaAtualB();
        }
        else
        {
            LoadingScreen.cenaPronta = true;
        }
    }

    public static void CarregouCenaVaziaMobile()
    {
        // Needs an existing instance, as Instance is used here without a check.
        Instance.CarregarCenaDiferenteMobile(Instance.cenaEscolhida);
    }
}
