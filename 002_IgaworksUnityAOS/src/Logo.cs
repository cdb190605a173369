/*
 * Plays the startup splash: two full-screen logos, each shown for 1.5 seconds and then faded out
 * over 0.5 seconds, followed by an optional opening movie, after which the "GamePlay" scene loads.
 * Update advances a state and step pair against a timer that SetState and SetStep reset to zero.
 * OnGUI draws the logos using the alpha values that the fade steps write into the two colour
 * fields. On Android, when GetOSVersion returns 10 or less, Start jumps straight to the movie
 * state. The movie plays only when the option-opening-video preference is 1, and isMoviePlay
 * tracks whether it is still running.
 */
using UnityEngine;
using System.Collections;

public class Logo : MonoBehaviour
{
    private enum State
    {
        GOOGLE_LOGO,
        TALLENIX_LOGO,
        MOVIE,
    }

    private Texture2D googleLogoTexture = null;
    private Texture2D tallenixLogoTexture = null;

    private State state = State.GOOGLE_LOGO;
    /// <summary>
    /// Sub-step within the current state: 0 means waiting or starting, 1 means fading or waiting
    /// for the movie.
    /// </summary>
    private int step = 0;
    /// <summary>
    /// Seconds since the last SetStep or SetState; Update adds deltaTime before reading it.
    /// </summary>
    private float stepTime = 0f;
    private bool isMoviePlay = false;

    private Color googleLogoColor = Color.white;
    private Color tallenixLogoColor = Color.white;

    private void Start()
    {
        googleLogoTexture = (Texture2D)Resources.Load("Textures/img/img_logo-google");
        tallenixLogoTexture = (Texture2D)Resources.Load("Textures/img/img_logo-tallenix");

        // Jumping to MOVIE here skips both logos, and OnGUI then draws nothing.
        if (Application.platform == RuntimePlatform.Android
            && AndroidManager.I.Call<int>("GetOSVersion") <= 10
            )
        {
            SetState(State.MOVIE);
        }
    }

    private void Update()
    {
        stepTime += Time.deltaTime;

        switch (state)
        {
	        case State.GOOGLE_LOGO:
                switch (step)
                {
                    case 0:
                        if (stepTime >= 1.5f)
                        {
                            SetStep(1);
                        }
                        break;

                    case 1:
                        // Fade progress over 0.5 seconds; for example, stepTime 0.2 gives a ratio
                        // of 0.4 and alpha 0.6, and at 0.5 or more the alpha is pinned to 0 and
                        // the next state starts.
                        float stepRatio = stepTime / 0.5f;
                        if (stepRatio < 1.0f)
                        {
                            googleLogoColor.a = 1.0f - stepRatio;
                        }
                        else
                        {
                            googleLogoColor.a = 0.0f;
                            SetState(State.TALLENIX_LOGO);
                        }
                        break;
                }
                break;

            case State.TALLENIX_LOGO:
                switch (step)
                {
                    case 0:
                        if (stepTime >= 1.5f)
                        {
                            SetStep(1);
                        }
                        break;

                    case 1:
                        float stepRatio = stepTime / 0.5f;
                        if (stepRatio < 1.0f)
                        {
                            tallenixLogoColor.a = 1.0f - stepRatio;
                        }
                        else
                        {
                            tallenixLogoColor.a = 0.0f;
                            SetState(State.MOVIE);
                        }
                        break;
                }
                break;

            case State.MOVIE:
                switch (step)
                {
                    case 0:
                        // MoviePlay sets isMoviePlay only when it starts the coroutine, so with
                        // the preference off, step 1 loads the scene on the next frame.
                        MoviePlay();
                        SetStep(1);
                        break;

                    case 1:
                        if (!isMoviePlay)
                        {
                            Application.LoadLevel("GamePlay");
                        }
                        break;
                }
                break;
        }

    }

    private void OnGUI()
    {
        // Both logos vanish during the movie because nothing is drawn in that state.
        if (state == State.MOVIE)
        {
            return;
        }

        Matrix4x4 guiMatrix = GUI.matrix;
        Color guiColor = GUI.color;

        // Maps the fixed Util.WIDTH by Util.HEIGHT design space onto Util.viewRect: it translates
        // to the rect's origin and scales by the size ratios, and the zero-degree rotation leaves
        // orientation unchanged.
        GUI.matrix = Matrix4x4.TRS(new Vector3(Util.viewRect.x, Util.viewRect.y, 0f), Quaternion.AngleAxis(0f, new Vector3(0f, 0f, 1f)), new Vector3(Util.viewRect.width / Util.WIDTH, Util.viewRect.height / Util.HEIGHT, 1f));

        GUI.color = tallenixLogoColor;
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Util.WIDTH, Util.HEIGHT), tallenixLogoTexture);

        // The google logo is drawn last, on top, so as it fades the tallenix logo underneath shows
        // through.
        GUI.color = googleLogoColor;
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Util.WIDTH, Util.HEIGHT), googleLogoTexture);

        // Restoring the saved matrix and colour keeps this drawing from affecting later GUI calls.
        GUI.matrix = guiMatrix;
        GUI.color = guiColor;
    }

    private void MoviePlay()
    {
        // Defaults to 1 when the key has never been saved, so the movie plays unless the option
        // was turned off.
        int moviePlay = PlayerPrefs.GetInt("option-opening-video", 1);
        if (moviePlay == 1)
        {
            StartCoroutine(MoviePlayCoroutine());
            isMoviePlay = true;
        }
    }

    private IEnumerator MoviePlayCoroutine()
    {
        Handheld.PlayFullScreenMovie("title.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        yield return new WaitForEndOfFrame();

        // The flag is cleared only after the movie call returns and one end-of-frame wait, so
        // Update's step 1 keeps waiting until then.
        isMoviePlay = false;
    }

    private void SetState(State state_)
    {
        state = state_;
        // Every state begins at step 0 with its timer reset.
        SetStep(0);
    }
    private void SetStep(int step_)
    {
        step = step_;
        stepTime = 0f;
    }

    public static void WriteLog(string text)
    {
    }
}
