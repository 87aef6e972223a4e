/*
 * Runs the example host under xUnit. The constructor sends console output into a string log and
 * rebuilds the game state with Host.Start. Each test then feeds console lines through
 * Host.RunConsoleLine and checks the active scene, the logged messages and the objects left by the
 * plug-in and the counter. Frames advance only where a test calls PlayerLoop.RunFrame, so checks
 * that need Start methods or coroutines come after one.
 */
using System;
using System.IO;
using Example;
using ItemDisplayPlacementHelper.AxisEditing;
using PickupRenderer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // One class, so that tests sharing static state never run in parallel; each starts afresh.
    public class JobTests
    {
        /// <summary>
        /// Collects console output, where Debug.Log messages also land here, so tests can search
        /// it.
        /// </summary>
        private readonly StringWriter log = new StringWriter();

        public JobTests()
        {
            Console.SetOut(log);
            // xUnit builds a new instance for each test, so every test reloads the title scene and
            // makes a new plug-in.
            Host.Start();
        }

        [Fact]
        public void ThePluginLoads()
        {
            Assert.NotNull(PickupRenderer.PickupRenderer.instance);
            Assert.Contains("Pickup Icon Renderer Loaded.", log.ToString());
        }

        [Fact]
        public void TheCommandPicksTheFirstPickupContainingTheInputOnlyFromTheTitleScreen()
        {
            Host.RunConsoleLine("render_pickup HOO");
            Assert.Equal("PickupRenderer", SceneManager.GetActiveScene().name);
            // The render scene is already active, so the command refuses; "mush" would otherwise
            // pick the Mushroom, and the Hoof stays chosen.
            Host.RunConsoleLine("render_pickup mush");
            Assert.Contains("cannot load render scene", log.ToString());
            Assert.Equal("ItemIndex.Hoof", PickupObject.pickupDef.internalName);
        }

        /// <summary>
        /// The artifact's name contains "command", yet that input is still reported as not found.
        /// </summary>
        [Theory]
        [InlineData("render_pickup", "Invalid input")]
        [InlineData("render_pickup zzz", "zzz not found")]
        [InlineData("render_pickup command", "command not found")]
        public void TheCommandLogsItsErrorsAndLoadsNoScene(string line, string error)
        {
            Host.RunConsoleLine(line);
            Assert.Contains(error, log.ToString());
            Assert.Equal("title", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void AfterAFrameThePickupIsShownAndSelectedAndItsIconPreviewed()
        {
            Host.RunConsoleLine("render_pickup hoof");
            // One frame lets the scene's components run their Start methods, coroutine steps and a
            // post-render pass before the checks.
            PlayerLoop.RunFrame();
            // The first child is the stub's clone of the Hoof's display object, so its name is the
            // prefab's name plus "(Clone)".
            var model = PickupObject.instance.transform.GetChild(0).gameObject;
            Assert.Equal("DisplayHoof(Clone)", model.name);
            Assert.Equal(10, model.layer);
            Assert.Same(PickupObject.instance.transform, EditorAxisController.Instance.selectedObject);
            Assert.NotNull(Host.icon.GetComponent<RawImage>().texture);
        }

        [Fact]
        public void OneCounterStepLabelsResizesAndExportsTheIcon()
        {
            // Deleted first, so the file read below can only come from this run's export.
            var file = Path.Combine(RenderPickupIcon.exportDirectory.FullName, "texIconPickupHoof.png");
            RenderPickupIcon.exportDirectory.Create();
            File.Delete(file);
            Host.RunConsoleLine("render_pickup hoof");
            Host.counter.IncrementValue(1);
            Assert.Equal("2048\nx\n2048", Host.label.text);
            PlayerLoop.RunFrame();
            Host.icon.Export();
            // The PNG header's width and height: 2048 each
            Assert.Equal(new byte[] { 0, 0, 8, 0, 0, 0, 8, 0 }, File.ReadAllBytes(file)[16..24]);
        }

        [Fact]
        public void TheCounterLandsOnItsBoundsAndRaisesThem()
        {
            Host.RunConsoleLine("render_pickup hoof");
            Host.counter.IncrementValue(5);
            Host.counter.IncrementValue(-9);
            Host.counter.minValue = 12;
            // The log shows onMinValue raised before onMaxValue when a step lands on both bounds.
            Host.counter.IncrementValue(1);
            // Min 8, max 12, value 10: +5 lands on the max, -9 on the min, and with min = max both fire
            Assert.EndsWith("max.\nResolution at its min.\nResolution at its min.\nResolution at its max.\n", log.ToString());
        }
    }
}
