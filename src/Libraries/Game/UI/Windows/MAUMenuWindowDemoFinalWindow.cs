/*
 * Shows a closing message at the end of the demo and then quits the application. Show locks input,
 * hides the close button and makes the text transparent; ShowEnds hides the button again and
 * starts the coroutine. The coroutine clears the veil, fades the text in, waits for any key, fades
 * it out, and quits after one more second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MAUMenuWindowDemoFinalWindow : MAUMenuWindow
{
    public Text text;

    /// <summary>
    /// Carga la escena
    /// </summary>
    public override void Initialize()
    {
        //Solo inicializo la primera vez
        if (!initialized)
        {
            base.Initialize();

            //Marco la ventana como inicializada
            initialized = true;
        }
    }

    /// <summary>
    /// Muestra la escena
    /// </summary>
    public override void Show()
    {
        base.Show();

        MAUSL.LockInputAndHideCursor();

        WindowManager.buttonClose.SetActive(false);

        text.color = Color.clear;
    }

    public override void ShowEnds()
    {
        base.ShowEnds();

        // Hidden again once showing ends.
        WindowManager.buttonClose.SetActive(false);

        StartCoroutine(DemoWindowCoroutine());
    }

    /// <summary>
    /// Oculta la escena
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }


    private IEnumerator DemoWindowCoroutine()
    {
        MAUWorld.Instance.Veil.FadeOut(0.3f, 0);

        yield return new WaitForSeconds(0.3f);

        Tweener tween = TweenColorUIText.Begin(text.gameObject, 2.5f, Color.white);

        while (tween.enabled)
            yield return null;

        // The coroutine waits here until a key is pressed; input was locked in Show, so only this
        // polling ends the window.
        while(!Input.anyKeyDown)
            yield return null;

        tween = TweenColorUIText.Begin(text.gameObject, 2.5f, Color.clear);

        while (tween.enabled)
            yield return null;

        yield return new WaitForSeconds(1f);

        Application.Quit();
    }
}
