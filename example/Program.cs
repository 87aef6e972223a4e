// The start: runs the console line; in the render scene, steps the counter and exports the icon.
using System;
using System.Linq;
using Example;
using PickupRenderer;
using UnityEngine;
using UnityEngine.SceneManagement;

Host.Start();
Host.RunConsoleLine(args[0]);
if (SceneManager.GetActiveScene().name != "PickupRenderer") return;
Host.counter.IncrementValue(args.Length > 1 ? float.Parse(args[1]) : 0);
Console.WriteLine(Host.label.text);
PlayerLoop.RunFrame();
Host.icon.Export();
Console.WriteLine(RenderPickupIcon.exportDirectory.GetFiles().OrderBy(file => file.LastWriteTimeUtc).Last().FullName);
