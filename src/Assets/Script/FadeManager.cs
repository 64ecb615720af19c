using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// 暗転してシーンを読み込み、明転する (シーンをまたいで残る)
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

    // interval 秒で暗転、scene を読み込み、interval 秒で明転 (n: 呼び出し側の区分)
    public void LoadLevel(string scene, float interval, int n)
    {
        StartCoroutine(TransScene(scene, interval));
    }

    IEnumerator TransScene(string scene, float interval)
    {
        isFading = true;
        yield return new WaitForSeconds(interval);
        SceneManager.LoadScene(scene);
        yield return new WaitForSeconds(interval);
        isFading = false;
    }
}
