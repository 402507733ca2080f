/*
 * Mouse-look camera that starts from the checkpoint manager's rotation, then each frame adds look
 * input, scaled by frame time and sensitivity, to yaw and pitch.
 */
using GARVILIX.TeamName;
using UnityEngine;
using StarterAssets;

public class PlayerCamera : MonoBehaviour
{
    [SerializeField]
    private StarterAssetsInputs input;

    public float sensX;
    public float sensY;

    public Transform orientation;

    public float xRotation;
    public float yRotation;

    private void Start()
    {
        Vector3 rotation = CheckpointManager.Instance.GiveRotation();
        xRotation = rotation.x;
        yRotation = rotation.y;
        
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    private void Update()
    {
        Vector2 input = this.input.look;

        yRotation += input.x * Time.deltaTime * sensX;
        // Subtracting makes upward input pitch the view up, since positive Euler x tilts down.
        xRotation -= input.y * Time.deltaTime * sensY;

        // Keeps pitch within ±90 degrees so the view cannot flip over.
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);

        // rotate cam and orientation
        transform.rotation = Quaternion.Euler(xRotation, yRotation, 0);
        // Orientation takes yaw only, staying level whatever the pitch.
        orientation.rotation = Quaternion.Euler(0, yRotation, 0);
    }
}
