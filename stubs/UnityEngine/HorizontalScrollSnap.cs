// Stand-in for the UI Extensions library's HorizontalScrollSnap: one page per child of its content (the
// ScrollRect's content, or else its first child), eases the content to _lerp_target while _lerp; a press
// inside its rectangle drags the content sideways with the pointer (a swipe), and when the content comes
// to rest it snaps to the nearest page and tells onPageChanged the new page index if the page changed.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	public class HorizontalScrollSnap : MonoBehaviour
	{
		[Serializable]
		public class PageChangedEvent : UnityEvent<int> { }

		public float transitionSpeed = 7.5f;
		/** Told the index of the new page whenever a swipe changes the page */
		public PageChangedEvent onPageChanged = new PageChangedEvent();

		public int _currentScreen;
		public Vector3 _lerp_target;
		public bool _lerp;

		List<Vector3> m_Positions = new List<Vector3>();
		Vector3 m_LastPosition;
		bool m_Dragging;
		float m_PressX, m_StartX;

		Transform content
		{
			get
			{
				ScrollRect scroll = GetComponent<ScrollRect>();
				if (scroll != null && scroll.content != null)
					return scroll.content;
				return transform.childCount > 0 ? transform.GetChild(0) : null;
			}
		}

		/** The content position that shows each page, kept up to date with the pages */
		public List<Vector3> _positions
		{
			get
			{
				Transform c = content;
				if (c != null && m_Positions.Count != c.childCount)
				{
					m_Positions.Clear();
					for (int i = 0; i < c.childCount; i++)
						m_Positions.Add(new Vector3(-c.GetChild(i).localPosition.x, c.localPosition.y, c.localPosition.z));
				}
				return m_Positions;
			}
		}

		void Update()
		{
			Transform c = content;
			if (c == null || _positions.Count == 0)
				return;

			Camera cam = Camera.main;
			Vector3 pointer = cam != null ? transform.InverseTransformPoint(cam.ScreenToWorldPoint(Input.mousePosition)) : Vector3.zero;
			if (cam != null && Input.GetMouseButtonDown(0) && ((RectTransform)transform).rect.Contains(pointer))
			{
				m_Dragging = true;
				_lerp = false;
				m_PressX = pointer.x;
				m_StartX = c.localPosition.x;
			}
			if (m_Dragging)
			{
				m_Dragging = Input.GetMouseButton(0);
				if (m_Dragging)
					c.localPosition = new Vector3(m_StartX + pointer.x - m_PressX, c.localPosition.y, c.localPosition.z);
			}
			else if (_lerp)
			{
				c.localPosition = Vector3.Lerp(c.localPosition, _lerp_target, transitionSpeed * Time.deltaTime);
				if (Vector3.Distance(c.localPosition, _lerp_target) < 0.1f)
				{
					c.localPosition = _lerp_target;
					_lerp = false;
				}
			}
			else if (c.localPosition == m_LastPosition && Mathf.Abs(c.localPosition.x - _positions[Mathf.Clamp(_currentScreen, 0, _positions.Count - 1)].x) > 0.5f)
			{
				// swiped off the current page and now at rest: snap to the nearest page
				int page = 0;
				for (int i = 1; i < _positions.Count; i++)
					if (Mathf.Abs(c.localPosition.x - _positions[i].x) < Mathf.Abs(c.localPosition.x - _positions[page].x))
						page = i;
				_lerp_target = _positions[page];
				_lerp = true;
				if (page != _currentScreen)
				{
					_currentScreen = page;
					onPageChanged.Invoke(page);
				}
			}
			m_LastPosition = c.localPosition;
		}
	}
}
