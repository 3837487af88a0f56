// Does the engine's part: loads the scene, then feeds it the typed touches, ball position, points and
// shop choice, and steps the frame loop (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Reads commands line by line until input ends and applies each one to a single Scene. Touches
// persist in the fingers dictionary and are copied into Input.touches every frame, so a held
// finger is seen each frame until it is released. A step prints one status line after its frames.
// A bad or unknown line prints the command list, and reading goes on.
const string Commands = "commands: touch F X Y | release F | ball X Z | points TOP BOTTOM | shop N | step N";
// Invariant culture makes float.Parse accept '.' decimals and makes F2 print them, on any locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene scene = new Scene();
Dictionary<int, Touch> fingers = new Dictionary<int, Touch>();
string line;
while ((line = Console.ReadLine()) != null)
{
    // An empty line leaves w empty, so w[0] throws and the command list is printed.
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (w[0])
        {
            case "touch":
                int id = int.Parse(w[1]);
                fingers[id] = new Touch { fingerId = id, position = new Vector2(float.Parse(w[2]), float.Parse(w[3])) };
                break;
            case "release":
                // Touch is a struct, so the copy is changed and then written back; an unknown
                // finger throws KeyNotFoundException.
                Touch touch = fingers[int.Parse(w[1])];
                touch.phase = TouchPhase.Ended;
                fingers[touch.fingerId] = touch;
                break;
            case "ball":
                scene.ball.transform.position = new Vector3(float.Parse(w[1]), 0, float.Parse(w[2]));
                break;
            case "points":
                scene.match.topPoints = int.Parse(w[1]);
                scene.match.bottomPoints = int.Parse(w[2]);
                break;
            case "shop":
                scene.shop.shopItemToUse = scene.items[int.Parse(w[1])];
                break;
            case "step":
                for (int n = int.Parse(w[1]); n > 0; n--)
                {
                    Input.touches = fingers.Values.ToArray();
                    Engine.Step();
                    // An ended touch reaches the scripts in exactly one frame and is then dropped.
                    foreach (Touch ended in Input.touches.Where(t => t.phase == TouchPhase.Ended))
                        fingers.Remove(ended.fingerId);
                }
                Vector3 b = scene.bot.transform.position, p = scene.player.transform.position;
                Console.WriteLine($"bot {b.x:F2} {b.z:F2} | player {p.x:F2} {p.z:F2} | score {scene.gui.topScoreText.text}-{scene.gui.bottomScoreText.text} | ball {scene.ballSprite.sprite.name} | timed object {(scene.timed != null ? "there" : "gone")}");
                break;
            default:
                throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException)
    {
        Console.WriteLine(Commands);
    }
}
