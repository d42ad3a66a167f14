using UnityEngine;

public class PulseAlpha : MonoBehaviour
{
    public float thisAlpha;
    public float min = .1f;
    public float max = .3f;

    private float progress = .3f;
    private bool falling;
    // Start is called before the first frame update
    void Start()
    {
        thisAlpha = min;
    }

    // Update is called once per frame
    void Update()
    {
            // The value moves progress of the way between min and max a frame, turning at each.
            float along = (thisAlpha - min) / (max - min) + (falling ? -progress : progress);
            if (along <= 0)
                falling = false;

            if (along >= 1)
                falling = true;

            thisAlpha = Mathf.Lerp(min, max, along);

            // Alpha is written straight from thisAlpha, so min and max are from 0 to 1.
            Color color = GetComponent<Renderer> ().material.GetColor("_Color");
            color.a = thisAlpha;
            GetComponent<Renderer> ().material.SetColor("_Color", color);
    }
}
