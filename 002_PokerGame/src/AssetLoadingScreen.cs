/*
 * Builds a loading screen whose content view comes from a prefab on the first setup call and is
 * parented under this object; setup and show activate the screen, and hide deactivates it.
 */
using UnityEngine;

public class AssetLoadingScreen : MonoBehaviour {
    AssetLoadingContent _contentView;
    public AssetLoadingContent ContentView {
        get { return _contentView; }
        set { }
    }

    public void setup() {
        if (null == _contentView) {
            _contentView = PrefabInstantiator.Instance.getLoadedPrefab<AssetLoadingContent>(null, true);
            _contentView.gameObject.transform.SetParent(transform);
            _contentView.gameObject.transform.localScale = Vector3.one;
            // Zero offsets put the view's edges exactly on its anchors, with no inset or overhang.
            _contentView.gameObject.GetComponent<RectTransform>().offsetMin = UnityEngine.Vector2.zero;
            _contentView.gameObject.GetComponent<RectTransform>().offsetMax = UnityEngine.Vector2.zero;
        }
        
        show();
    }

    public void show() {
        this.gameObject.SetActive(true);
    }

    public void hide() {
        this.gameObject.SetActive(false);
    }

    private void Update() {
    }
}
