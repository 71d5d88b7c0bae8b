/*
 * Console driver for the game. It starts the game and prints the scene. Each input line can set
 * the mouse, click, press a menu button or choose a wait. The engine then advances by that wait,
 * one frame unless told otherwise, and prints again.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// Invariant culture makes number parsing and printing use a dot, whatever the machine's settings.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Game.Start();
Print();
while (Console.ReadLine() is string line)
{
    float x = 0f, y = 0f, wait = Game.FrameTime;
    switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        case ["mouse", string screenX, string screenY] when float.TryParse(screenX, out x) && float.TryParse(screenY, out y):
            Input.mousePosition = new Vector3(x, y);
            break;
        case ["click"]:
            Input.mouseButtonUp = true;
            break;
        // The name must be a public instance method declared on UI itself. It runs on the first
        // object carrying a UI component; otherwise the line counts as unknown.
        case ["button", string name] when typeof(UI).GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is MethodInfo button
            && Engine.objects.Select(o => o.GetComponent<UI>()).FirstOrDefault(u => u != null) is UI ui:
            button.Invoke(ui, null);
            break;
        case ["wait", string seconds] when float.TryParse(seconds, out wait):
            break;
        default:
            Console.WriteLine($"unknown command: {line}");
            // Unknown lines neither advance time nor print.
            continue;
    }
    Game.Wait(wait);
    Print();
}

static void Print()
{
    Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}:");
    foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
    {
        Vector3 position = o.transform.position;
        string text = $"  {o.name} at ({position.x:0.00}, {position.y:0.00}) angle {o.transform.rotation.eulerAngles.z:0.#}";
        if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sr)
        {
            text += $", sprite {sr.sprite?.name} colour ({sr.color.r:0.##}, {sr.color.g:0.##}, {sr.color.b:0.##}, {sr.color.a:0.##})";
        }
        foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour>())
        {
            // Only public fields of primitive type are printed, so references such as sprites or
            // objects are left out.
            IEnumerable<FieldInfo> numbers = script.GetType().GetFields().Where(f => f.FieldType.IsPrimitive);
            text += $", {script.GetType().Name}" + string.Concat(numbers.Select(f => $" {f.Name}={f.GetValue(script)}"));
        }
        Console.WriteLine(text);
    }
}
