using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's commands, one a line (see README): scene, frames, tap, drag, call, set, get, spawn, show, quit.
/// Run returns what the command prints, or null for quit.
/// </summary>
public static class Host
{
	private const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	private static readonly CultureInfo INV = CultureInfo.InvariantCulture;

	/// <summary>Each command's least argument count and usage.</summary>
	private static readonly Dictionary<string, (int, string)> COMMANDS = new Dictionary<string, (int, string)> {
		{ "scene", (1, "scene NAME") }, { "frames", (1, "frames N [SECONDS]") }, { "tap", (0, "tap") },
		{ "drag", (5, "drag PATH X1 Y1 X2 Y2") }, { "call", (1, "call Type.Method [args] | call PATH/Component.Method [args]") },
		{ "set", (2, "set EXPR VALUE") }, { "get", (1, "get EXPR") }, { "spawn", (1, "spawn PREFAB [PARENT]") },
		{ "show", (0, "show") }, { "quit", (0, "quit") },
	};

	public static string Run(string line)
	{
		List<string> args = Split(line);
		if (args.Count == 0) return "";
		string cmd = args[0];
		args.RemoveAt(0);
		if (!COMMANDS.TryGetValue(cmd, out (int, string) command)) {
			return "commands: " + string.Join(" · ", COMMANDS.Values.Select(c => c.Item2));
		}
		if (args.Count < command.Item1) return "usage: " + command.Item2;
		try {
			switch (cmd) {
			case "quit": return null;
			case "scene": SceneManager.LoadScene(args[0]); return "scene " + SceneManager.GetActiveScene().name;
			case "frames":
				int n = int.Parse(args[0], INV);
				float dt = args.Count > 1 ? float.Parse(args[1], INV) : 1f / 60f;
				for (int i = 0; i < n; i++) Engine.Frame(dt);
				return string.Format(INV, "time {0:F2}", Time.time);
			case "tap": Engine.Tap(); return "tap";
			case "drag":
				Engine.Drag(FindObject(args[0]), Vec(args[1], args[2]), Vec(args[3], args[4]));
				return "dragged " + args[0];
			case "call": return Call(args[0], args.Skip(1).ToList());
			case "get": return Format(Get(args[0]), 0);
			case "set": Set(args[0], args[1]); return Format(Get(args[0]), 0);
			case "spawn": return Spawn(args[0], args.Count > 1 ? args[1] : null);
			case "show": return Engine.Describe().TrimEnd('\n');
			default: return "";
			}
		} catch (Exception e) {
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			return "[Exception] " + e.GetType().Name + ": " + e.Message + (e is HostError ? "" : "\n" + e.StackTrace);
		}
	}

	/// <summary>A mistake in the command itself (no stack trace printed).</summary>
	private class HostError : Exception
	{
		public HostError(string message) : base(message) { }
	}

	// ---- commands ----

	/// <summary>Instantiates the prefab at path the way the game's loads do, under parent if given.</summary>
	private static string Spawn(string path, string parent)
	{
		GameObject go = UnityEngine.Object.Instantiate(AssetManager.instance.GetAssetFromBundle<GameObject>(path));
		if (parent != null) go.transform.SetParent(FindObject(parent).transform);
		return "spawned " + PathOf(go);
	}

	/// <summary>call Type.Method args (static; GlobalData members on GlobalData.Get(), other instance methods on
	/// the type's GetInstance()) or PATH/Component.Method args.</summary>
	private static string Call(string expr, List<string> args)
	{
		int dot = expr.LastIndexOf('.');
		if (dot < 0) throw new HostError("expected Type.Method or PATH/Component.Method");
		string name = expr.Substring(dot + 1);
		object target = Target(expr.Substring(0, dot), out Type type);
		if (target == null && !type.GetMethods(ANY).Any(m => m.Name == name && m.IsStatic)) target = Instance(type);
		foreach (MethodInfo m in type.GetMethods(ANY).Where(m => m.Name == name && !m.ContainsGenericParameters && (target != null || m.IsStatic))) {
			object[] values = Arguments(m.GetParameters(), args);
			if (values == null) continue;
			object result = m.Invoke(m.IsStatic ? null : target, values);
			return m.ReturnType == typeof(void) ? "(void)" : Format(result, 0);
		}
		throw new HostError("no method " + type.Name + "." + name + " taking " + args.Count + " argument(s) like these");
	}

	/// <summary>The values for ps from args, or null when they do not fit; a last params object[] takes the
	/// remaining words as text.</summary>
	private static object[] Arguments(ParameterInfo[] ps, List<string> args)
	{
		int last = ps.Length - 1;
		if (last >= 0 && ps[last].ParameterType == typeof(object[]) && ps[last].IsDefined(typeof(ParamArrayAttribute)) && args.Count >= last) {
			object[] head = Arguments(ps.Take(last).ToArray(), args.Take(last).ToList());
			return head?.Append(args.Skip(last).Cast<object>().ToArray()).ToArray();
		}
		if (args.Count > ps.Length || args.Count < ps.Count(p => !p.IsOptional)) return null;
		object[] values = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++) {
			if (i >= args.Count) {
				values[i] = ps[i].DefaultValue;
				continue;
			}
			try {
				values[i] = Parse(args[i], ps[i].ParameterType);
			} catch (Exception) {
				return null;
			}
		}
		return values;
	}

	private static object Get(string expr)
	{
		string[] chain;
		object value = Root(expr, out Type type, out chain);
		foreach (string member in chain) {
			value = GetPart(value, type, member);
			type = value?.GetType();
		}
		return value;
	}

	private static void Set(string expr, string text)
	{
		string[] chain;
		object root = Root(expr, out Type type, out chain);
		Assign(root, type, chain, 0, text);
	}

	/// <summary>Sets chain[i..] below target from text and returns target (written back into value-type parents).
	/// A tamper-proof value is set through its own Set.</summary>
	private static object Assign(object target, Type type, string[] chain, int i, string text)
	{
		object current = GetPart(target, type, chain[i]);
		if (i < chain.Length - 1) {
			current = Assign(current, current.GetType(), chain, i + 1, text);
			if (!current.GetType().IsValueType) return target;	// changed in place
		} else if (current is HackProof) {
			MethodInfo set = current.GetType().GetMethod("Set");
			set.Invoke(current, Arguments(set.GetParameters(), new List<string> { text }));
			return target;
		} else {
			current = Parse(text, PartType(target, type, chain[i]));
		}
		SetPart(target, type, chain[i], current);
		return target;
	}

	// ---- expressions ----

	/// <summary>The object an expression starts from: a component at PATH/Component, a static of Type, or
	/// GlobalData.Get() (for "GlobalData.member" and a bare "member"); chain is the member names after it.</summary>
	private static object Root(string expr, out Type type, out string[] chain)
	{
		int slash = expr.LastIndexOf('/');
		if (slash >= 0) {
			string[] parts = expr.Substring(slash + 1).Split('.');
			chain = parts.Skip(1).ToArray();
			return Target(expr.Substring(0, slash + 1) + parts[0], out type);
		}
		string[] names = expr.Split('.');
		for (int k = names.Length - 1; k >= 1; k--) {
			Type t = FindType(string.Join(".", names, 0, k));
			if (t == null) continue;
			chain = names.Skip(k).ToArray();
			type = t;
			return IsStatic(t, chain[0]) ? null : Instance(t);
		}
		chain = names;
		type = typeof(GlobalData);
		return GlobalData.Get();
	}

	/// <summary>PATH/Component (the component, or the GameObject for "GameObject") or Type (null: statics;
	/// GlobalData: GlobalData.Get()).</summary>
	private static object Target(string expr, out Type type)
	{
		int slash = expr.LastIndexOf('/');
		if (slash < 0) {
			type = FindType(expr) ?? throw new HostError("no type " + expr);
			return type == typeof(GlobalData) ? GlobalData.Get() : null;
		}
		GameObject go = FindObject(expr.Substring(0, slash));
		string name = expr.Substring(slash + 1);
		if (name == "GameObject") {
			type = typeof(GameObject);
			return go;
		}
		type = FindType(name) ?? throw new HostError("no type " + name);
		Component c = go.GetComponent(type);
		if (c == null) throw new HostError(expr.Substring(0, slash) + " has no " + name);
		return c;
	}

	private static object Instance(Type t)
	{
		if (t == typeof(GlobalData)) return GlobalData.Get();
		MethodInfo getInstance = t.GetMethod("GetInstance", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes);
		if (getInstance != null) return getInstance.Invoke(null, null);
		throw new HostError(t.Name + " members need an object: use PATH/" + t.Name);
	}

	private static bool IsStatic(Type t, string name)
	{
		MemberInfo m = t.GetMember(name, ANY).FirstOrDefault();
		return m is FieldInfo f ? f.IsStatic : m is PropertyInfo p ? p.GetMethod.IsStatic : false;
	}

	/// <summary>A field or property by name, or an index into a list.</summary>
	private static object GetPart(object target, Type type, string name)
	{
		if (target is IList list && int.TryParse(name, out int index)) return list[index];
		MemberInfo m = Member(type, name);
		return m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
	}

	private static void SetPart(object target, Type type, string name, object value)
	{
		if (target is IList list && int.TryParse(name, out int index)) list[index] = value;
		else if (Member(type, name) is FieldInfo f) f.SetValue(target, value);
		else ((PropertyInfo)Member(type, name)).SetValue(target, value);
	}

	private static Type PartType(object target, Type type, string name)
	{
		if (target is IList list && int.TryParse(name, out _)) return list.GetType().IsArray ? list.GetType().GetElementType() : list.GetType().GetGenericArguments()[0];
		MemberInfo m = Member(type, name);
		return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
	}

	private static MemberInfo Member(Type type, string name)
	{
		if (type == null) throw new HostError("null has no " + name);
		for (Type t = type; t != null; t = t.BaseType) {
			MemberInfo m = t.GetMember(name, MemberTypes.Field | MemberTypes.Property, ANY | BindingFlags.DeclaredOnly).FirstOrDefault();
			if (m != null) return m;
		}
		throw new HostError(type.Name + " has no field or property " + name);
	}

	/// <summary>A type by full name, else by simple name in the game's and the stand-ins' assemblies (global
	/// namespace first).</summary>
	private static Type FindType(string name)
	{
		Assembly[] own = new[] { typeof(GlobalData).Assembly, typeof(GameObject).Assembly, typeof(JSONObject).Assembly }.Distinct().ToArray();
		foreach (Assembly a in own.Concat(AppDomain.CurrentDomain.GetAssemblies())) {
			Type t = a.GetType(name) ?? a.GetType(name.Replace('.', '+'));
			if (t != null) return t;
		}
		return own.SelectMany(a => a.GetTypes()).Where(t => t.Name == name && !t.IsNested)
			.OrderBy(t => t.Namespace != null).FirstOrDefault();
	}

	/// <summary>An active object by path; the last part may be an inactive child of an active object.</summary>
	private static GameObject FindObject(string path)
	{
		GameObject go = GameObject.Find(path);
		int slash = path.LastIndexOf('/');
		if (go == null && slash > 0) {
			Transform child = FindObject(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1));
			go = child != null ? child.gameObject : null;
		}
		return go ?? throw new HostError("no object " + path);
	}

	private static string PathOf(GameObject go)
	{
		Transform parent = go.transform.parent;
		return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
	}

	// ---- values ----

	/// <summary>text as a value of type t: null, a number, bool, enum (name or number), string, Vector2 "x,y", a
	/// scene path given as that GameObject, its transform or the component t asks for, a Sprite by its Resources
	/// path, or a new object from its constructor's arguments "a,b" (a UnitData "unitId,kind").</summary>
	private static object Parse(string text, Type t)
	{
		if (text == "null" && !t.IsValueType) return null;
		if (t == typeof(string)) return text;
		if (t.IsEnum) return Enum.Parse(t, text, true);
		if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(text, t, INV);
		if (t == typeof(Vector2)) {
			string[] xy = text.Split(',');
			return Vec(xy[0], xy[1]);
		}
		if (t == typeof(GameObject)) return FindObject(text);
		if (t == typeof(JSONObject)) return new JSONObject(text);
		if (typeof(Component).IsAssignableFrom(t)) {
			Component c = FindObject(text).GetComponent(t);
			return c != null ? c : throw new HostError(text + " has no " + t.Name);
		}
		if (t == typeof(Sprite)) return Resources.Load<Sprite>(text);
		ConstructorInfo ctor = t.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == text.Split(',').Length);
		if (ctor != null) return ctor.Invoke(Arguments(ctor.GetParameters(), text.Split(',').ToList()));
		throw new HostError("cannot give " + t.Name + " from text");
	}

	private static Vector2 Vec(string x, string y)
	{
		return new Vector2(float.Parse(x, INV), float.Parse(y, INV));
	}

	/// <summary>A value for printing: tamper-proof values as their value, engine objects by path, collections
	/// in brackets, other objects and structs field by field (one a line at the top level, private ones too).</summary>
	public static string Format(object value, int depth)
	{
		if (value == null) return "null";
		Type t = value.GetType();
		if (value is HackProof) return Format(t.GetMethod("GetUncheck").Invoke(value, null), depth);
		if (value is UnityEngine.Object o) {
			if (o == null) return "null (destroyed)";
			if (o is GameObject go) return "GameObject " + PathOf(go);
			if (o is Component c) return t.Name + " " + PathOf(c.gameObject);
			return t.Name + " " + o.name;
		}
		if (value is string s) return s;
		if (value is IFormattable f && (t.IsPrimitive || t.IsEnum || t == typeof(decimal))) return f.ToString(null, INV);
		if (value is bool b) return b ? "true" : "false";
		if (t.GetMethod("ToString", Type.EmptyTypes).DeclaringType != typeof(object) && t.GetMethod("ToString", Type.EmptyTypes).DeclaringType != typeof(ValueType)) {
			return value.ToString();
		}
		if (value is IDictionary dict) {
			return "{" + string.Join(", ", dict.Keys.Cast<object>().Select(k => Format(k, depth + 1) + ": " + Format(dict[k], depth + 1))) + "}";
		}
		if (value is IEnumerable items) return "[" + string.Join(", ", items.Cast<object>().Select(i => Format(i, depth + 1))) + "]";
		if (depth > 2) return t.Name;
		FieldInfo[] fields = t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		IEnumerable<string> parts = fields.Select(fi => FieldName(fi) + " = " + Format(fi.GetValue(value), depth + 1));
		return depth == 0 ? string.Join("\n", parts) : "{ " + string.Join(", ", parts) + " }";
	}

	/// <summary>A field's name; an auto-property's hidden field by the property's name.</summary>
	private static string FieldName(FieldInfo f)
	{
		return f.Name.StartsWith("<") ? f.Name.Substring(1, f.Name.IndexOf('>') - 1) : f.Name;
	}

	/// <summary>Words split at spaces; "double quotes" keep spaces; \ takes the next character as it is (\" for a quote).</summary>
	private static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		StringBuilder word = null;
		bool quoted = false, escaped = false;
		foreach (char ch in line.Trim()) {
			if (escaped || ch == '\\') {
				if (escaped) word.Append(ch);
				else word = word ?? new StringBuilder();
				escaped = !escaped;
			} else if (ch == '"') {
				quoted = !quoted;
				word = word ?? new StringBuilder();
			} else if (char.IsWhiteSpace(ch) && !quoted) {
				if (word != null) words.Add(word.ToString());
				word = null;
			} else {
				(word = word ?? new StringBuilder()).Append(ch);
			}
		}
		if (word != null) words.Add(word.ToString());
		return words;
	}
}
