/*
 * Copies the sibling RCCDashboardInputs values into three text labels every frame, rounded to
 * whole numbers.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RCCDashboardInputs))]
public class RCCUIDashboardDisplay : MonoBehaviour {

    RCCDashboardInputs inputs;

    public Text RPMLabel;
    public Text KMHLabel;
    public Text GearLabel;

    void Start () {
        inputs = GetComponent<RCCDashboardInputs>();
    }

    // Update is called once per frame
    void Update () {
        RPMLabel.text = inputs.RPM.ToString ("0");
        KMHLabel.text = inputs.KMH.ToString ("0");
        // Gear is shown one higher, so gear 0 reads as 1, and any negative gear reads R.
        GearLabel.text = (inputs.Gear >= 0) ? (inputs.Gear + 1f).ToString("0") : "R";
    }
}
