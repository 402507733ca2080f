/*
 * Grappling hook driven by an input action: a press casts a ray from the screen centre to pick an
 * anchor, or ends a grapple already under way. While grappling, each physics step moves the
 * rigidbody toward the anchor and cancels gravity's velocity gain.
 */
using StarterAssets;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerGrapple : MonoBehaviour

{
    [SerializeField] private Vector3 grapplePoint;
    public float grappleSpeed = 10f;
    public float grappleDist = 10f;

    private PlayerMovement pm;
    private Rigidbody rb;

    private bool isGrappling = false;
    private bool ableToGrapple = true;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        pm = GetComponent<PlayerMovement>();
    }

    private void Start()
    {
    }
    
    private InputAction inputAction;

    /// <summary>
    /// A press starts or ends the grapple; the pull runs on each physics step while grappling.
    /// </summary>
    public void Initialize(InputAction inputAction)
    {
        this.inputAction = inputAction;
        
        this.inputAction.performed += Perform_Grapple;
    }

    private void OnDisable()
    {
        // Initialize must have run first, since this unsubscribes from the action it stored.
        inputAction.performed -= Perform_Grapple;
    }
    
    private void Perform_Grapple(InputAction.CallbackContext cxt)
    {
        
        if(ableToGrapple && !isGrappling)
        {
            GrappleInput();
        }
        else
        {
            isGrappling = false;
        }
    }

    private void FixedUpdate()
    {
        if (isGrappling)
        {
            GrapplePhysics();
        }
    }

    private void GrappleInput()
    {
        // Viewport (0.5, 0.5) is the main camera's centre; with no hit within grappleDist the
        // grapple stays off.
        if (Physics.Raycast(Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f)), out RaycastHit hit, grappleDist))
        {
            isGrappling = true;
            grapplePoint = hit.point;
        }
    }

    private void GrapplePhysics()
    {
        if(isGrappling)
        {
            Vector3 directionToGrapple = (grapplePoint - transform.position).normalized;
            // Moves grappleSpeed units per second toward the anchor; in FixedUpdate,
            // Time.deltaTime is the fixed step.
            rb.MovePosition(rb.position + directionToGrapple * grappleSpeed * Time.deltaTime);
            // Adding minus gravity times the step offsets what gravity adds, so the body does not
            // sag while pulled.
            rb.linearVelocity = rb.linearVelocity + (Time.deltaTime * -Physics.gravity);


            if (Vector3.Distance(rb.transform.position, grapplePoint) > grappleDist)
            {
                rb.linearVelocity = Vector3.zero;
            }
        }

        Debug.Log(rb.linearVelocity.magnitude);
    }
}
