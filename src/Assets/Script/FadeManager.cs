/*
 * Loads a scene between two waits of interval seconds, with isFading true for the whole span; any
 * instance other than Instance destroys its own object in Awake.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// シーンを読み込む。読み込みの前後の待ち時間はフェード中 (シーンをまたいで残る)
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
    public bool isFading = false;   // フェード中 (ボタンは効かない)

    void Awake()
    {
        if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    // interval 秒待って scene を読み込み、さらに interval 秒待つ (n: 呼び出し側の区分)
    public void LoadLevel(string scene, float interval, int n)
    {
        StartCoroutine(TransScene(scene, interval));
    }

    IEnumerator TransScene(string scene, float interval)
    {
        isFading = true;
        yield return new WaitForSeconds(interval);
        SceneManager.LoadScene(scene);
        // This second wait only runs because DontDestroyOnLoad keeps this object, and so its
        // coroutine, through the load.
        yield return new WaitForSeconds(interval);
        isFading = false;
    }
}
