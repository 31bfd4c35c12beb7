/*
 * Shows a random tip and fills a progress bar over loadNextSceneAfter seconds, then loads the
 * scene named in the static nextSceneName, which must be set before this scene starts.
 */
using UnityEngine;

public class FakeLoaderManager : MonoBehaviour
{
    /// <summary>
    /// Static so the scene that starts loading can set the destination before this scene exists.
    /// </summary>
    public static string nextSceneName;
    public string[] tips;
    public UILabel tipLabel;
    public UISlider progressSlider;
    public float loadNextSceneAfter;

    // Use this for initialization
    public void Start()
    {
        // tips needs at least one entry, because an empty array has no index 0.
        tipLabel.text = "Tip:\n" + tips[Random.Range(0, tips.Length)];

        progressSlider.sliderValue = 0.0f;
    }

    // Update is called once per frame
    public void Update()
    {
        // Adds a share of the total time each frame. With loadNextSceneAfter = 2 at 60 fps, each
        // frame adds 1/120 and the bar fills in about 2 seconds.
        progressSlider.sliderValue = progressSlider.sliderValue + (Time.deltaTime / loadNextSceneAfter);

        // The check is ≥ rather than == because the per-frame steps rarely land exactly on 1.
        if(progressSlider.sliderValue >= 1)
            Application.LoadLevel(nextSceneName);
    }
}
