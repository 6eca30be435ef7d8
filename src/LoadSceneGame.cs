/*
 * Does the same delayed asynchronous load as LoadScene, but takes the build index from the static
 * sceneID. Other code must set sceneID before this Start runs, or it stays 0.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class LoadSceneGame : MonoBehaviour
{
    public static int sceneID;
    void Start()
    {
        StartCoroutine(AcyncLoad());
    }
    IEnumerator AcyncLoad()
    {
        yield return new WaitForSeconds(1);
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneID);
        while (!operation.isDone)
        {
            yield return null;
        }
    }
   
}
