/*
 * Holds a shield whose charge is worn down by attacks. It ends when the charge reaches zero or
 * after MaximumLifetime seconds, whichever comes first, and then hands the drawing back to its
 * Drawing state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SymbolCharge : MonoBehaviour
{
    public SymbolDrawing symbolDrawingRef;
    public int MaxCharge = 5;
    public int Charge = 5;
    public float MaximumLifetime = 8000;  

    public void ActivateSymbol()
    {
        Charge = MaxCharge;
        Invoke("DeactivateSymbol", MaximumLifetime);
    }

    public void AttackSymbol(int damage)
    {
        Charge -= damage;

        // The shield ends once the charge reaches or passes zero.
        if (Charge <= 0)
        {
            // This keeps the pending timeout from firing again later.
            CancelInvoke("DeactivateSymbol");
            DeactivateSymbol();
        }
    }

    public void DeactivateSymbol()
    {
        symbolDrawingRef.State = SymbolDrawing.SymbolsState.Drawing;
        gameObject.SetActive(false);
    }
    
    public void Recharge()
    {
        Charge = MaxCharge;
    }
}
