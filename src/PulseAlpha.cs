using UnityEngine;

public class PulseAlpha : MonoBehaviour
{
    public float thisAlpha;
    public float min = 10f;
    public float max = 30f;

    private float progress = .3f;
    // Start is called before the first frame update
    void Start()
    {
        thisAlpha = min;
    }

    // Update is called once per frame
    void Update()
    {
            // Exact float comparisons: the value changes only while it sits exactly at min or max.
            if (thisAlpha == min)
                thisAlpha = Mathf.Lerp(min, max, progress);

            if (thisAlpha == max)
                thisAlpha = Mathf.Lerp(max, min, progress);

            // Alpha is written straight from thisAlpha, with min and max in the same units.
            Color Daddy = GetComponent<Renderer> ().material.GetColor("_Color");
            Daddy.a = thisAlpha;
            GetComponent<Renderer> ().material.SetColor("_Color", Daddy);
    }
}
