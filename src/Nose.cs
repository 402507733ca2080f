/*
 * Deals repeated damage while inside gas: event listeners toggle a flag, and Update counts down
 * from maxGasTime, emitting damage-taken whenever the countdown reaches zero.
 */
using UnityEngine;

public class Nose : MonoBehaviour
{
    [SerializeField] private float maxGasTime = 5;
    private bool inGas;
    private float timeLeft;

    void Start()
    {
        inGas = false;
        timeLeft = maxGasTime;

        EventManager.Instance.AddEventListener("gas-enter", GasEntered);
        EventManager.Instance.AddEventListener("gas-exit", GasExited);
    }

    void Update()
    {
        if(inGas)
        {
            timeLeft -= Time.deltaTime;

            if(timeLeft <= 0)
            {
                // Restarting the countdown repeats damage every maxGasTime seconds; with 5,
                // staying 10 seconds gives two hits.
                timeLeft = maxGasTime;
                EventManager.Instance.EmitEvent("damage-taken");
            }
        }
    }

    private void GasEntered()
    {
        inGas = true;
    }

    private void GasExited()
    {
        inGas = false;
        // Each new entry waits the full time before its first hit.
        timeLeft = maxGasTime;
    }
}
