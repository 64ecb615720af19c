using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// 暗転してシーンを読み込み、明転する (シーンをまたいで残る)
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
    public bool isFading = false;   // フェード中 (ボタンは効かない)
    public float fadeAlpha = 0f;    // 暗さ 0:なし 1:真っ暗

    void Awake()
    {
        if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    // interval 秒で暗転、scene を読み込み、interval 秒で明転 (n: 呼び出し側の区分、使い道なし)
    public void LoadLevel(string scene, float interval, int n)
    {
        StartCoroutine(TransScene(scene, interval));
    }

    IEnumerator TransScene(string scene, float interval)
    {
        isFading = true;
        for (float time = 0f; time < interval; time += Time.deltaTime)
        {
            fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);
            yield return null;
        }
        fadeAlpha = 1f;
        SceneManager.LoadScene(scene);
        for (float time = 0f; time < interval; time += Time.deltaTime)
        {
            fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
            yield return null;
        }
        fadeAlpha = 0f;
        isFading = false;
    }
}
