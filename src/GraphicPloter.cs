using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Plots functions of x on the plane it sits on (local XZ, as a Unity plane). origin is where the axes
/// cross, in the plane's local units, and scale the length of the axes; one unit of x or of the function
/// is one local unit, and only the part of a curve inside the axes' box is drawn.
/// </summary>
public class GraphicPloter : MonoBehaviour {

	public float width = 0.05f;
	// An expression in x: numbers, x, + - * / ^ and parentheses, e.g. "(x^2)*(0.3)/500".
	public string function = "0";
	public Vector2 origin = new Vector2(-5, -5);
	public Vector2 scale = new Vector2(10, 10);
	public float[] markInterval = new float[] { 1, 1 };
	public float markSize = 0.1f;
	public string[] axisNames = new string[] { "x", "y" };
	public UIWidget.Pivot[] axisPivots = new UIWidget.Pivot[] { UIWidget.Pivot.BottomRight, UIWidget.Pivot.TopLeft };

	// Every curve, axis, mark and label drawn by any ploter, for CleanAll.
	static List<GameObject> plots = new List<GameObject>();

	const int samples = 200;
	const float labelSize = 0.8f;

	/// <summary>
	/// Draws one more curve of function over xRange (x from xRange.x to xRange.y) with its own LineRenderer.
	/// </summary>
	public void Draw(Vector2 xRange, Material material) {
		Expression f = new Expression(function);
		List<Vector3> points = new List<Vector3>();
		for(int i = 0; i <= samples; i++) {
			float x = Mathf.Lerp(xRange.x, xRange.y, (float)i / samples);
			float y = f.Evaluate(x);
			if(x >= 0 && x <= scale.x && y >= 0 && y <= scale.y)
				points.Add(PlanePoint(x, y));
		}
		LineRenderer lr = NewLine("Plot", material, points.Count);
		for(int i = 0; i < points.Count; i++)
			lr.SetPosition(i, points[i]);
	}

	/// <summary>
	/// Draws both axes from origin, a mark every markInterval along each, and each axis' name at its end.
	/// </summary>
	public void DrawCoords(Material material) {
		for(int axis = 0; axis < 2; axis++) {
			Vector2 dir = axis == 0 ? new Vector2(1, 0) : new Vector2(0, 1);
			Vector2 across = axis == 0 ? new Vector2(0, 1) : new Vector2(1, 0);
			float length = axis == 0 ? scale.x : scale.y;

			LineRenderer lr = NewLine("Axis", material, 2);
			lr.SetPosition(0, PlanePoint(0, 0));
			lr.SetPosition(1, PlanePoint(dir.x*length, dir.y*length));

			for(float d = markInterval[axis]; d <= length + 0.0001f; d += markInterval[axis]) {
				LineRenderer mark = NewLine("Mark", material, 2);
				Vector2 at = dir*d;
				mark.SetPosition(0, PlanePoint(at.x - across.x*markSize, at.y - across.y*markSize));
				mark.SetPosition(1, PlanePoint(at.x + across.x*markSize, at.y + across.y*markSize));
			}

			GameObject g = NewPlot("AxisName");
			// Lies flat on the plane, facing up.
			g.transform.localPosition = PlanePoint(dir.x*length, dir.y*length);
			g.transform.localRotation = Quaternion.Euler(90, 0, 0);
			g.transform.localScale = Vector3.one*labelSize;
			UILabel label = g.AddComponent<UILabel>();
			label.text = axisNames[axis];
			label.pivot = axisPivots[axis];
		}
	}

	/// <summary>
	/// Removes every plot drawn so far.
	/// </summary>
	public static void CleanAll() {
		foreach(GameObject g in plots)
			if(g != null)
				Destroy(g);
		plots.Clear();
	}

	Vector3 PlanePoint(float x, float y) {
		return new Vector3(origin.x + x, 0, origin.y + y);
	}

	GameObject NewPlot(string name) {
		GameObject g = new GameObject(name);
		g.transform.parent = transform;
		g.transform.localPosition = Vector3.zero;
		g.transform.localRotation = Quaternion.identity;
		g.transform.localScale = Vector3.one;
		g.layer = gameObject.layer;
		plots.Add(g);
		return g;
	}

	LineRenderer NewLine(string name, Material material, int count) {
		LineRenderer lr = NewPlot(name).AddComponent<LineRenderer>();
		lr.useWorldSpace = false;
		lr.material = material;
		lr.SetWidth(width, width);
		lr.SetVertexCount(count);
		return lr;
	}

	/// <summary>
	/// The function parsed once: sum of terms, a term a product of factors, a factor a power of a signed
	/// number, x or parenthesised expression.
	/// </summary>
	class Expression {
		delegate float Node(float x);

		string text;
		int pos;
		Node root;

		public Expression(string text) {
			this.text = text.Replace(" ", string.Empty);
			root = Sum();
			if(pos != this.text.Length)
				throw new System.FormatException("Unexpected '" + this.text[pos] + "' in " + text);
		}

		public float Evaluate(float x) {
			return root(x);
		}

		bool Take(char c) {
			if(pos < text.Length && text[pos] == c) {
				pos++;
				return true;
			}
			return false;
		}

		Node Sum() {
			Node left = Product();
			while(true) {
				Node a = left, b;
				if(Take('+')) { b = Product(); left = x => a(x) + b(x); }
				else if(Take('-')) { b = Product(); left = x => a(x) - b(x); }
				else return left;
			}
		}

		Node Product() {
			Node left = Signed();
			while(true) {
				Node a = left, b;
				if(Take('*')) { b = Signed(); left = x => a(x) * b(x); }
				else if(Take('/')) { b = Signed(); left = x => a(x) / b(x); }
				else return left;
			}
		}

		Node Signed() {
			if(Take('-')) {
				Node a = Signed();
				return x => -a(x);
			}
			if(Take('+'))
				return Signed();
			return Power();
		}

		Node Power() {
			Node a = Atom();
			if(!Take('^'))
				return a;
			Node b = Signed();
			return x => Mathf.Pow(a(x), b(x));
		}

		Node Atom() {
			if(Take('(')) {
				Node inner = Sum();
				if(!Take(')'))
					throw new System.FormatException("Missing ')' in " + text);
				return inner;
			}
			if(Take('x') || Take('X'))
				return x => x;
			int start = pos;
			while(pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
				pos++;
			// A number the float formatting wrote in exponent form, e.g. 8.1E-07.
			if(pos > start && pos < text.Length && (text[pos] == 'E' || text[pos] == 'e')) {
				pos++;
				if(pos < text.Length && (text[pos] == '-' || text[pos] == '+'))
					pos++;
				while(pos < text.Length && char.IsDigit(text[pos]))
					pos++;
			}
			if(pos == start)
				throw new System.FormatException("Expected a number at " + pos + " in " + text);
			float value = float.Parse(text.Substring(start, pos - start), CultureInfo.InvariantCulture);
			return x => value;
		}
	}
}
