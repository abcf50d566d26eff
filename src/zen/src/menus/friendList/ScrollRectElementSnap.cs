/*
 * Snaps a vertical scroll list so its content rests at a multiple of stepSize, with one point per
 * child. It snaps on pointer release, or when a row asks to be scrolled to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;

namespace zen.src.menus.friendList {
  [RequireComponent(typeof(ScrollRect))]
  public class ScrollRectElementSnap : MonoBehaviour {
    private ScrollRect rect;
    [SerializeField] private float stepSize = 0;
    [SerializeField] private RectTransform content = null;
    [SerializeField] private float lerpTime = 0.1f;
    private List<float> points = new List<float>();

    void Start() {
      this.rect = GetComponent<ScrollRect>();
    }

    void Update() {
      // Points are rebuilt whenever the child count changes. For example, stepSize 40 with 4
      // children gives 0, 40, 80 and 120.
      if (points.Count != content.childCount) {
        points.Clear();
        for (int i = 0; i < content.childCount; i++) {
          points.Add(i * stepSize);
        }
      }
    }

    public void OnPointerUp() {
      this.StopAllCoroutines();

      var contentRect = content.GetComponent<RectTransform>();

      if (points.Count == 0) {
        return;
      }

      StartCoroutine(LerpTo(FindNearestPoint(contentRect.anchoredPosition.y)));
    }

    public IEnumerator LerpToGameObject(GameObject gameObject) {
      return LerpTo(points[gameObject.transform.GetSiblingIndex()]);
    }

    IEnumerator LerpTo(float target) {
      // Velocity is cleared so scroll inertia does not keep moving the content during the lerp.
      rect.velocity = Vector2.zero;

      var contentRect = content.GetComponent<RectTransform>();
      var startPosition = contentRect.anchoredPosition.y;
      var currentTime = 0f;

      while (!FloatUtil.Approximately(target, contentRect.anchoredPosition.y)) {
        yield return null;
        currentTime += Time.deltaTime;
        // Lerp clamps its factor at 1, so after lerpTime the position equals the target and the
        // loop ends.
        var value = Mathf.Lerp(startPosition, target, currentTime / lerpTime);
        contentRect.anchoredPosition = new Vector2(contentRect.anchoredPosition.x, value);
      }
    }

    float FindNearestPoint(float current) {
      var result = float.PositiveInfinity;

      foreach (var point in points) {
        // The distance to infinity is infinite, so the first point always replaces the start
        // value. For example, 55 with points 0, 40 and 80 picks 40.
        if (Mathf.Abs(current - point) < Mathf.Abs(current - result)) {
          result = point;
        }
      }

      return result;
    }
  }
}
