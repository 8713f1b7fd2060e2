/*
 * Label for one key hint.
 */
using UnityEngine;
using UnityEngine.UI;
public class KeyTutorItem : MonoBehaviour {
    [SerializeField]
    private Text tutor;
    private string _tutorText;

    public string tutorText {
        get {
            return _tutorText;
        }
        // Writes the text to the label and caches it; the getter returns the cached string, not
        // the label's current text.
        set {
            tutor.text = value;
            _tutorText = value;
        }
    }


}
