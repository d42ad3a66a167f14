/*
 * Lets the player trace a symbol by holding the left mouse button while a forward ray sweeps its
 * child colliders. Each hit collider is disabled, and once fewer than tolerance remain, the symbol
 * turns Active: it shows the barrier and fires the tutorial trigger. Setting State drives the
 * visuals: Drawing shows the image and restores all colliders, while Unkwon and Active hide them.
 * After each success, every drawing still in Drawing is reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class SymbolDrawing : MonoBehaviour
{
    public enum SymbolsState { Unkwon, Drawing, Active};

    [SerializeField]
    private SymbolsState _state;
    [SerializeField]
    private List<Collider> _Colliders;
    [SerializeField]
    private int _ActiveColliders;

    public int colliderCount;
    public GameObject SymbolBarrier;
    public MeshRenderer SymbolImage;
    public static RaycastHit hit;
    
    public Animator TutorialAnim;

    private GameObject target;
    /// <summary>
    /// The symbol completes when the remaining count drops below this value. With 1, every collider
    /// must be traced.
    /// </summary>
    public int tolerance = 1;
    public int range = 30;

    public SymbolsState State
    {
        get { return _state; }
        set
        {
            
            // The side effects below run on every assignment, even when the value is unchanged.
            _state = value;
           

            if (_state == SymbolsState.Drawing)
            {
                SymbolImage.enabled = true;
                ActivateColliders(true);
            }
            else if (_state == SymbolsState.Unkwon)
            {
                SymbolImage.enabled = false;
                ActivateColliders(false);
            }
            else if (_state == SymbolsState.Active)
            {
                SymbolBarrier.SetActive(true);
                // SendMessage reaches ActivateSymbol on the barrier object's component, so a
                // SymbolBarrier or SymbolCharge starts its timer.
                SymbolBarrier.SendMessage("ActivateSymbol");
                SymbolImage.enabled = false;
                ActivateColliders(false);
                TutorialAnim.SetTrigger("TutorialSuccess");
            }
        }

    }

    private void Start()
    {
        // Only colliders on active objects are gathered here, since inactive children are skipped
        // by default.
        _Colliders = new List<Collider>(transform.GetComponentsInChildren<Collider>());
        colliderCount = _Colliders.Count;
        _ActiveColliders = colliderCount;
        
    }
    private void Update()
    {

        //defaults gameObject to the one hit by the ray
        if (State == SymbolsState.Drawing)
        {
            // The ray is cast from this object's forward direction; a miss leaves no target.
            target = null;
            if (Physics.Raycast(transform.position, transform.forward, out hit, range))
            {
                target = hit.collider.gameObject;
            }

                //checks for left mouse input
                if (Input.GetMouseButton(0))
                {
                    //does the target have a DrawingCollider tag
                    if (target != null && target.tag == "DrawingCollider")
                    {
                        // The hit is credited to the SymbolDrawing on the hit object's root, which
                        // may not be the one casting the ray.
                        SymbolDrawing _SymbolDrawing = target.transform.root.GetComponent<SymbolDrawing>();
                        if (_SymbolDrawing)
                        _SymbolDrawing.setCollider(target.GetComponent<Collider>());

                    }
                }
       }         
    }

    //sets the collider state
    public void setCollider(Collider collref, bool ActiveState = false)
    {
        // A collider outside this symbol's list changes nothing, but the completion check below
        // still runs. Disabling the collider stops later rays from counting it twice.
        if (_Colliders.Contains(collref))
        {
            collref.enabled = ActiveState;
            _ActiveColliders += ActiveState ? 1 : -1;
        }

        // For example, with 5 colliders and tolerance 1, the fifth hit leaves 0, which is below 1,
        // so the symbol turns Active.
        if (_ActiveColliders < tolerance)
        {
            Debug.Log("active Colliders");
            this.State = SymbolsState.Active;
            // This one is now Active and is skipped, while partial traces on the others start
            // over.
            ResetAllDrawings();
        }
                
     }
    
    //activates the symbol colliders
    private void ActivateColliders(bool ActiveState)
    {
        foreach (Collider _Collider in _Colliders)
            {
                // setCollider disabled the component, so the component is re-enabled here as well
                // as the object.
                _Collider.gameObject.SetActive(ActiveState);
                _Collider.enabled = true;
                _ActiveColliders = ActiveState ? _Colliders.Count : 0;
            }
    }

    public static void ResetAllDrawings()
    {
        foreach (SymbolDrawing symDrawing in FindObjectsOfType<SymbolDrawing>())
        {
            if (symDrawing.State == SymbolsState.Drawing)
            {
                symDrawing.ActivateColliders(true);
            }
        }
    }
}
