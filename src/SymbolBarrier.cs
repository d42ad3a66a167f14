/*
 * Keeps a barrier up for Lifetime seconds after ActivateSymbol, then hides it and sets the linked
 * drawing back to Drawing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SymbolBarrier : MonoBehaviour
{
    public SymbolDrawing symbolDrawingRef;
    public float Lifetime = 5;

    public void ActivateSymbol()
    {
        Invoke("BarrierTimeout", Lifetime);
    }
    private void BarrierTimeout()
    {
        symbolDrawingRef.State = SymbolDrawing.SymbolsState.Drawing;
        gameObject.SetActive(false);
    }
}
