/*
 * Runs a command-line host for the game scene. Main registers Scene0.Build as scene 0, loads it
 * and calls EngineLoop.Run(0.1f). It then reads standard input line by line and passes each line
 * to Command. Command dispatches on the first word: waiting, moving the mouse, selecting, dumping
 * texts, listing components, reflective get/set, or a public method call on a scene script.
 * Components are addressed as Type[#n], an index into the hierarchy-ordered list from Comps, and
 * objects are addressed by slash paths through Find. Exceptions are reported by taking the count
 * of EngineLoop.Exceptions before a step and printing the entries added after it, and
 * keepSelection carries a `select` into the next Call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The example host: loads scene 0 (Scene0.Build), runs the frame loop and plays typed commands from standard input.
public static class Program
{
    /// <summary>
    /// Lets Get and Put reach private and static members as well as public instance ones, so
    /// `get`/`set` can touch serialized private fields.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static bool keepSelection;   // set by `select`: the next handler call is a press of the selected object

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        SceneManager.Register(0, Scene0.Build);
        // Exception-type messages are not echoed here; they are printed only through
        // NewExceptions, from EngineLoop.Exceptions.
        Application.logMessageReceived += (msg, stack, type) => { if (type != LogType.Exception) Console.WriteLine("[" + type + "] " + msg); };
        // Taken before loading, so exceptions raised while building scene 0 and during the first
        // run are printed too.
        int seen = EngineLoop.Exceptions.Count;
        SceneManager.LoadScene(0);
        EngineLoop.Run(0.1f);
        Console.Write(NewExceptions(seen));
        string line;
        // A null from ReadLine means end of input and ends the host, as `quit` does.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Blank lines and lines starting with # are skipped without running a frame.
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            string r = Command(line);
            if (r.Length > 0) Console.Write(r);
        }
    }

    // Runs one typed command, then one frame unless it only looks; returns what it prints (and the exceptions logged meanwhile).
    public static string Command(string line)
    {
        var sb = new StringBuilder();
        int seen = EngineLoop.Exceptions.Count;
        // RemoveEmptyEntries lets words be separated by several spaces; only `set` can take a
        // value with spaces, because it rejoins every word after the path.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        bool select = false;
        try
        {
            switch (w.Length == 0 ? "" : w[0])
            {
                case "": break;
                // The argument is parsed with the invariant culture, so `wait 0.5` always uses a
                // dot as the decimal separator.
                case "wait": EngineLoop.Run(F(w[1])); break;
                case "mouse": Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0); break;
                // Setting select makes keepSelection true after this command, so the next Call
                // keeps this selection instead of selecting its own object.
                case "select": EventSystem.current.SetSelectedGameObject(Find(w[1])); select = true; break;
                case "show":
                    foreach (var go in All())
                        if (go.activeInHierarchy)
                            foreach (var t in go.GetComponents<Text>().Where(t => t.enabled)) sb.AppendLine(Path(go) + ": " + t.text?.Replace("\n", " "));
                    break;
                case "list":
                    foreach (var c in Comps(w[1])) sb.AppendLine(Path(c.gameObject) + (c.gameObject.activeInHierarchy ? "" : "  (inactive)"));
                    break;
                // E.g. `get Type#1 a.b.0` reads a, then b, then list index 0; with top set, a
                // collection prints without outer brackets.
                case "get": sb.AppendLine(Fmt(Walk(Target(w[1]), w[2].Split('.'), 0, null), true)); break;
                // The value is every word after the path joined by single spaces, so `set X#0 text
                // hello world` stores "hello world".
                case "set": Walk(Target(w[1]), w[2].Split('.'), 0, string.Join(" ", w.Skip(3))); break;
                default: sb.Append(Call(w)); break;
            }
        }
        catch (Exception e) { sb.AppendLine("error: " + (e is IndexOutOfRangeException ? "missing argument" : e.Message)); }
        // Reset on every command, so a select lasts for exactly one following command.
        keepSelection = select;
        // show, get and list only read, so they run no frame; every other non-empty command,
        // including one that failed, advances one frame.
        if (w.Length > 0 && w[0] != "show" && w[0] != "get" && w[0] != "list") EngineLoop.Frame();
        sb.Append(NewExceptions(seen));
        return sb.ToString();
    }

    // `Type[#n] Method args`: a public method of that script, args converted to its parameter types.
    static string Call(string[] w)
    {
        if (w.Length < 2) throw new Exception("usage: Type[#n] Method [args] | set/get Type[#n] path [value] | select | mouse | wait | show | list");
        Component c = Comp(w[0]);
        int n = w.Length - 2;
        // Picks an overload that can take n args: it needs at least n parameters and at most n
        // required ones, and the fewest parameters wins. E.g. with n = 1, Foo(int) beats Foo(int,
        // bool = false).
        var m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(x => x.Name == w[1] && x.GetParameters().Length >= n && x.GetParameters().Count(p => !p.IsOptional) <= n)
            .OrderBy(x => x.GetParameters().Length).FirstOrDefault()
            ?? throw new Exception("no public method " + w[1] + " taking " + n + " argument(s) on " + c.GetType().Name);
        var ps = m.GetParameters();
        // Given words fill the leading parameters through Conv; the trailing optional parameters
        // get their declared defaults.
        var args = ps.Select((p, i) => i < n ? Conv(w[i + 2], p.ParameterType) : p.DefaultValue).ToArray();
        // Without a preceding `select`, the called script's own object becomes the selected one
        // before the call.
        if (!keepSelection) EventSystem.current.SetSelectedGameObject(c.gameObject);
        try
        {
            object r = m.Invoke(c, args);
            return m.ReturnType == typeof(void) ? "" : "= " + Fmt(r, true) + "\n";
        }
        catch (TargetInvocationException e)
        {
            // A handler that throws is logged as Unity's event system would, and the host goes on.
            Debug.LogException(e.InnerException);
            // The Contains check keeps each exception in the list once, so NewExceptions prints it
            // only once.
            if (!EngineLoop.Exceptions.Contains(e.InnerException)) EngineLoop.Exceptions.Add(e.InnerException);
            return "";
        }
    }

    // Follows fields, properties and list indexes; with a value, sets the last one and writes structs back along the path.
    static object Walk(object o, string[] s, int i, string value)
    {
        // Each level reads segment i from o. The declared type t is what the new value is
        // converted to at the last segment.
        object child = Get(o, s[i], out Type t);
        if (i == s.Length - 1)
        {
            if (value == null) return child;
            // Writes into o itself; if o is a boxed struct, the level above puts it back into its
            // own parent.
            Put(o, s[i], Conv(value, t));
            return o;
        }
        if (child == null) throw new Exception(s[i] + " is null");
        object r = Walk(child, s, i + 1, value);
        if (value == null) return r;
        // A struct child was changed as a boxed copy, so it is written back into o. E.g. for
        // `a.b.x` with b a struct, x is set on the boxed b, and b is then put back into a.
        if (child.GetType().IsValueType) Put(o, s[i], r);
        // Returns o, so the caller has the updated, possibly boxed, value to put back.
        return o;
    }

    // A script instance, or a class by name for its static members (e.g. `get Time timeScale`).
    static object Target(string spec)
    {
        // A name that matches scene components, or any spec with #, is a component. Otherwise it
        // is looked up as a type, first in GameManager's assembly and then in GameObject's, and a
        // Type target makes Get and Put use static members.
        if (Comps(spec.Split('#')[0]).Count > 0 || spec.Contains('#')) return Comp(spec);
        return typeof(GameManager).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).FirstOrDefault(x => x.Name == spec)
            ?? throw new Exception("no " + spec + " in the scene");
    }

    static object Get(object o, string seg, out Type t)
    {
        // On a list, a numeric segment is an index. The element type comes from the array element
        // type or the first generic argument, else object.
        if (o is IList l && int.TryParse(seg, out int k))
        {
            t = l.GetType().IsArray ? l.GetType().GetElementType() : l.GetType().GetGenericArguments().FirstOrDefault() ?? typeof(object);
            return l[k];
        }
        // A Type target stands for its static members, so null is passed as the instance.
        Type ot = o as Type ?? o.GetType();
        var f = ot.GetField(seg, Any);
        // Fields are tried before properties, so a field shadows a property of the same name.
        if (f != null) { t = f.FieldType; return f.GetValue(o is Type ? null : o); }
        var p = ot.GetProperty(seg, Any);
        if (p != null) { t = p.PropertyType; return p.GetValue(o is Type ? null : o); }
        throw new Exception("no field or property " + seg + " on " + ot.Name);
    }

    static void Put(object o, string seg, object v)
    {
        if (o is IList l && int.TryParse(seg, out int k)) { l[k] = v; return; }
        Type ot = o as Type ?? o.GetType();
        var f = ot.GetField(seg, Any);
        if (f != null) { f.SetValue(o is Type ? null : o, v); return; }
        var p = ot.GetProperty(seg, Any);
        // Read-only properties cannot be the last segment of a `set`.
        if (p == null || !p.CanWrite) throw new Exception(seg + " cannot be set");
        p.SetValue(o is Type ? null : o, v);
    }

    static object Conv(string s, Type t)
    {
        // string and object parameters take the word as it is, so "null" stays text for them.
        if (t == typeof(string) || t == typeof(object)) return s;
        if (s == "null" && !t.IsValueType) return null;
        // Enum names are matched case-insensitively.
        if (t.IsEnum) return Enum.Parse(t, s, true);
        // Object references are typed like a Find spec, either a Type[#n] or a slash path.
        if (t == typeof(GameObject)) return Find(s);
        if (typeof(Component).IsAssignableFrom(t))
            return Find(s).GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType) ?? throw new Exception("no " + t.Name + " on " + s);
        // A Nullable<T> parameter is converted as T, with invariant-culture number parsing.
        return Convert.ChangeType(s, Nullable.GetUnderlyingType(t) ?? t, CultureInfo.InvariantCulture);
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // Every object of the scene, active or not: roots in creation order, depth first.
    static IEnumerable<GameObject> All()
    {
        var stack = new Stack<Transform>();
        // Roots are pushed in reverse and children from last to first, so pops follow root order
        // and then child index, depth first.
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects().Reverse()) stack.Push(root.transform);
        while (stack.Count > 0)
        {
            var t = stack.Pop();
            yield return t.gameObject;
            for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
        }
    }

    // Components whose type (or a base type) has that name, in hierarchy order.
    static List<Component> Comps(string type)
    {
        var list = new List<Component>();
        foreach (var go in All())
            foreach (var c in go.GetComponents<Component>())
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type) { list.Add(c); break; }
        return list;
    }

    public static Component Comp(string spec)
    {
        string[] p = spec.Split('#');
        // #n is zero-based in Comps order, and no # means #0.
        int n = p.Length > 1 ? int.Parse(p[1]) : 0;
        var list = Comps(p[0]);
        if (n >= list.Count) throw new Exception("no " + p[0] + "#" + n + " (" + list.Count + " in the scene)");
        return list[n];
    }

    // `Type[#n]` or a path of object names (a number picks a child by index): a/b/2/c.
    static GameObject Find(string spec)
    {
        // Without a slash, a component type name takes precedence over an object name.
        if (!spec.Contains('/') && Comps(spec.Split('#')[0]).Count > 0) return Comp(spec).gameObject;
        string[] segs = spec.Split('/');
        var go = SceneManager.GetActiveScene().GetRootGameObjects().FirstOrDefault(r => r.name == segs[0]) ?? throw new Exception("no object " + segs[0]);
        foreach (var s in segs.Skip(1))
        {
            Transform t = go.transform, next = null;
            // A number picks the child at that index when it is in range; otherwise the segment is
            // matched by name, so a child named "3" is still found when there are fewer children.
            if (int.TryParse(s, out int k) && k < t.childCount) next = t.GetChild(k);
            for (int i = 0; next == null && i < t.childCount; i++) if (t.GetChild(i).name == s) next = t.GetChild(i);
            go = next?.gameObject ?? throw new Exception("no object " + s + " under " + Path(go));
        }
        return go;
    }

    static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    static string Fmt(object o, bool top = false)
    {
        // Checked before null so that destroyed Unity objects, which compare equal to null through
        // UnityEngine.Object's equality, print "null".
        if (o is UnityEngine.Object u)
            return u == null ? "null" : u is Component c ? c.GetType().Name + "@" + Path(c.gameObject) : u is GameObject g ? Path(g) : u.name;
        if (o == null) return "null";
        if (o is string s) return s;
        // Primitives and enums use the invariant culture, so floats always print with a dot.
        if (o is IFormattable f && (o.GetType().IsPrimitive || o.GetType().IsEnum)) return f.ToString(null, CultureInfo.InvariantCulture);
        if (o is IEnumerable e)
        {
            string j = string.Join(", ", e.Cast<object>().Select(x => Fmt(x)));
            // Nested collections get brackets, and only the top level prints bare.
            return top ? j : "[" + j + "]";
        }
        var fs = o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        // Structs and plain classes print their public instance fields, e.g. {x=1 y=2}; a type
        // with none falls back to ToString.
        return fs.Length == 0 ? o.ToString() : "{" + string.Join(" ", fs.Select(x => x.Name + "=" + Fmt(x.GetValue(o)))) + "}";
    }

    static string NewExceptions(int seen)
    {
        var sb = new StringBuilder();
        for (int i = seen; i < EngineLoop.Exceptions.Count; i++)
        {
            var e = EngineLoop.Exceptions[i];
            // Only the first stack-trace line is kept, to show where the exception was thrown.
            sb.AppendLine("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }
        return sb.ToString();
    }
}
