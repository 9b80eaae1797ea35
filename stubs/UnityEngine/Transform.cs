// Stand-in for the Unity engine: Transform (hierarchy and plain position/rotation/scale math).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform par;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get => par;
			// This setter keeps the local values, which moves the object in world space;
			// DetachChildren inherits this. Unity's parent setter keeps the world position, as
			// SetParent(p, true) does.
			set => SetParent(value, false);
		}
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == par) return;
			for (var t = p; t != null; t = t.par) if (t == this) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 ls = lossyScale;
			Engine.ChangeActivation(go, () =>
			{
				par?.children.Remove(this);
				par = p;
				p?.children.Add(this);
			});
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ls.x, ps.x), Div(ls.y, ps.y), Div(ls.z, ps.z));
			}
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.par) if (t == p) return true; return false; }
		public void DetachChildren() { foreach (var c in children.ToArray()) c.parent = null; }
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				Transform found = null;
				foreach (var c in t.children) if (!c.destroyed && c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);

		public Vector3 position
		{
			get => par == null ? localPosition : par.TransformPoint(localPosition);
			set => localPosition = par == null ? value : par.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => par == null ? localRotation : par.rotation * localRotation;
			set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		public Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			var w = localPosition + localRotation * Vector3.Scale(localScale, p);
			return par == null ? w : par.TransformPoint(w);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			var p = Quaternion.Inverse(localRotation) * ((par == null ? w : par.InverseTransformPoint(w)) - localPosition);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { if (target != null) LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { var d = worldPosition - position; if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp); }
		public void Translate(Vector3 t) => Translate(t, Space.Self);
		public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.Self ? TransformDirection(t) : t;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
		public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
		public void Rotate(Vector3 euler, Space relativeTo)
		{
			var q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
	}
}
