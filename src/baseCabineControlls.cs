/*
 * Lets a first-person player work cabin controls by aiming at them. A coroutine casts a ray each
 * frame from the screen centre against the Train layer and tracks the control under the crosshair.
 * The canActivateUI property shows the crosshair, the control's description and its key hints. In
 * Update, pressing the left button on that control activates it and stops player movement;
 * releasing deactivates it and restores movement, even after looking away. Outside the "Game"
 * state, or when the camera changes, the current control is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class baseCabineControlls : MonoBehaviour {
    public GameObject aimImage;
    public Text aimDescription;
    public Camera cam;
    public Transform objectHit;
    public baseCabineUI curentUI;
    public FPSController fpsController;
    public KeyTutorItem keyboardTutorPrefab;
    public GameObject keyboardTutorParent;
    private bool _canActivateUI;
    private List<KeyTutorItem> keyobardtutors = new List<KeyTutorItem>();
    Ray ray;
    /// <summary>
    /// Setting true reads curentUI.description, so curentUI must be assigned before this is set.
    /// </summary>
    bool canActivateUI {
        get {
            return _canActivateUI;
        }
        set {
            _canActivateUI = value;
            if (value) {
                aimImage.SetActive(true);
                aimDescription.text = curentUI.description;
                // Hints are rebuilt only when the value is set to true, not every frame.
                KeyboardTutorsChange();
            }
            else {
                aimImage.SetActive(false);
            }

        }
    }

    void OnEnable() {
        Cursor.lockState = CursorLockMode.Locked;
        // Falls back to a child camera; with no camera at all, the raycast never starts and no
        // control can be picked.
        if (!cam)
            cam = this.GetComponentInChildren<Camera>();
        if (cam)
            StartCoroutine(RayCast());
    }

    private void KeyboardTutorsChange() {
        foreach (KeyTutorItem tutor in keyobardtutors) {
            Destroy(tutor.gameObject);
        }
        keyobardtutors.Clear();
        foreach (KeyCode keyType in curentUI.keyCodes) {
            // Only single-character key names get a hint: KeyCode.E shows "E", while Space or
            // Alpha1 is skipped.
            if (keyType.ToString().Length <= 1) {
                KeyTutorItem keyTutorItem = Instantiate(keyboardTutorPrefab, keyboardTutorParent.transform);
                keyTutorItem.tutorText = keyType.ToString();
                keyobardtutors.Add(keyTutorItem);
            }
        }
    }

    void Start() {
        EventAgregator.AddListener(EventSignal.CameraChanged, DeactivateUI);
    }

    private void OnDestroy() {
        EventAgregator.RemoveListener(EventSignal.CameraChanged, DeactivateUI);
    }

    void DeactivateUI() {
        // Acts only in the "Game" state, since Update already deactivates the control in other
        // states.
        if (StateGameMenu.Instance && StateGameMenu.Instance.curentState == "Game") {
            if (curentUI) {
                curentUI.Deactivate();
            }
            fpsController.canMove = true;
        }
    }

    void Update() {
        if (StateGameMenu.Instance) {
            if (StateGameMenu.Instance.curentState == "Game") {

                Debug.DrawRay(ray.origin, ray.direction);
                if (canActivateUI) {
                    // Press and release on the aimed control pair the Activate and Deactivate
                    // calls, and movement is frozen between them.
                    if (Input.GetMouseButtonDown(0)) {
                        curentUI.Activate();
                        fpsController.canMove = false;
                    }
                    if (Input.GetMouseButtonUp(0)) {
                        curentUI.Deactivate();
                        fpsController.canMove = true;
                    }
                    // Refreshed every frame because controls such as the door button change their
                    // description at runtime.
                    aimDescription.text = curentUI.description;
                }
                else {
                    // The button was released after the aim left the control, so the control still
                    // held is released here.
                    if (Input.GetMouseButtonUp(0)) {
                        if (curentUI) {
                            curentUI.Deactivate();
                        }
                        fpsController.canMove = true;
                        curentUI = null;
                    }
                }
            }
            else {
                // Deactivate is sent every frame while a control is still stored and the state is
                // not "Game".
                if (curentUI) {
                    curentUI.Deactivate();
                }
            }
        }
    }

    IEnumerator RayCast() {
        while (true) {
            // The screen centre, e.g. (960, 540) on a 1920x1080 screen; integer division drops the
            // half pixel on odd sizes.
            ray = cam.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0f));
            RaycastHit hit;
            // Hits only colliders on the Train layer within 100 units.
            if (Physics.Raycast(ray, out hit, 100f, LayerMask.GetMask("Train"))) {
                // Данные будут доступны при попадании
                objectHit = hit.transform;
                baseCabineUI temp = hit.transform.GetComponent<baseCabineUI>();
                // Looking at the same control changes nothing, so it is neither re-activated nor
                // are its hints rebuilt.
                if (temp != curentUI) {
                    // A control left while the mouse holds it is deactivated, as when looking away.
                    if (curentUI && Input.GetMouseButton(0)) {
                        curentUI.Deactivate();
                    }
                    if (temp) {
                        // Assigned before the property, so the setter reads the new control's
                        // description.
                        curentUI = temp;
                        canActivateUI = true;
                    }
                    else {
                        // A Train-layer object with no control clears the selection.
                        canActivateUI = false;
                        curentUI = null;
                    }
                }
            }
            else {
                if (curentUI) {
                    // Looking away without the button held just clears the selection; with it
                    // held, the control is also deactivated.
                    if (!Input.GetMouseButton(0)) {
                        canActivateUI = false;
                        curentUI = null;
                    }
                    else {
                        canActivateUI = false;
                        curentUI.Deactivate();
                        curentUI = null;
                    }
                }

            }
            // Runs once per frame.
            yield return null;
        }

    }




}
