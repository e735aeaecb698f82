/*
 * Draws the current user's league name and league position as two IMGUI labels on every GUI pass.
 * The labels use the assigned skin, and their font size and rectangles are scaled through
 * PLScreenHelper.
 */
using UnityEngine;
using PLScreenFunctions;

public class TRScreen : MonoBehaviour
{
    PLManager plManager;
    public GUISkin defaultGUISkin;

    private void Awake() {
        plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager>();
    }
    void Update() {

    }
    void OnGUI()
    {
        GUI.skin = defaultGUISkin;
        GUI.skin.label.fontSize = PLScreenHelper.FontSize(24);
        GUI.Label(PLScreenHelper.PLRect(140, 103, 500, 100), "League: " + plManager.CurrentUser().leagueName);
        GUI.Label(PLScreenHelper.PLRect(140, 143, 500, 100), "Position: " + plManager.CurrentUser().leaguePos);
    }
}
