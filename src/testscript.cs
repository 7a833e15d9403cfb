using UnityEngine;
using System.Collections;

public class testscript : MonoBehaviour
{
    public static testscript Instance = null;

    void Awake()
    {
        //Check if instance already exists
        if (Instance == null)
        {
            //if not, set instance to this
            Instance = this;
        }
        //If instance already exists and it's not this:
        else if (Instance != this)
        {
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a testscript.
            Destroy(gameObject);
        }
    }

    // grows the camera's size from size to size + add over a second
    public IEnumerator zoomOut(float size, float add, Camera cam)
    {
        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime;
            cam.orthographicSize = Mathf.Lerp(size, size + add, t);
            yield return null;
        }
    }

    // moves the camera's y from y to y + add over a second
    public IEnumerator moveCamera(float y, float add, Camera cam)
    {
        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime;
            cam.transform.position = new Vector3(cam.transform.position.x, Mathf.Lerp(y, y + add, t), cam.transform.position.z);
            yield return null;
        }
    }
}
