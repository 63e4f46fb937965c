// Stand-in for NGUI (Tasharen Entertainment): widgets with an alpha, labels, sprites and the alpha tween.
// NGUI's UICamera, which sends OnPress and OnClick to the touched object, is the host's part (example/).
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1;
}

public class UILabel : UIWidget {
	public string text = "";
	public int fontSize = 20;
}

public class UISprite : UIWidget { }

public class TweenAlpha : MonoBehaviour {
	float from, to, duration, elapsed;

	/** Fades the widgets of that object from their alpha to the given one over the duration (at once for 0) */
	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.alpha : alpha;
		tween.to = alpha;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		if (duration <= 0) tween.Update();
		return tween;
	}

	void Update() {
		elapsed += duration <= 0 ? 0 : Time.deltaTime;
		float a = duration <= 0 ? to : Mathf.Lerp(from, to, elapsed / duration);
		foreach (UIWidget w in gameObject.GetComponents<UIWidget>()) w.alpha = a;
		enabled = elapsed < duration;
	}
}
