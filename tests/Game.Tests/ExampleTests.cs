/*
 * Adds example components to new GameObjects and checks what they build or do once frames run:
 * Benchmark03's spawned labels, DraggableTransform following a pointer drag, and Empty4Raycast
 * taking a click without drawing. Input goes in through EngineHost's mouse position, press, button
 * state and click. Each check reads the scene only after EngineHost.Frame has run the components.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity.Examples;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The first commit's example scripts, each added to an object in the player loop.
    public class ExampleTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts from a reset host and
        /// FindObjectsOfType counts only that test's objects.
        /// </summary>
        public ExampleTests() { EngineHost.Reset("Examples"); }

        [Fact]
        public void Benchmark03SpawnsItsLabelsAsTextMeshProOrAsTextMeshWithItsFont()
        {
            new GameObject("Benchmark").AddComponent<Benchmark03>().NumberOfNPC = 5;
            var legacy = new GameObject("Legacy").AddComponent<Benchmark03>();
            legacy.SpawnType = 1;
            legacy.NumberOfNPC = 3;
            // A font with its own named material lets the check below find this very material on
            // each TextMesh label's renderer.
            legacy.TheFont = new Font { material = new Material((Shader)null) { name = "font" } };
            // One frame runs both spawners: 5 TextMeshPro labels from the first and 3 TextMesh
            // labels from the second.
            EngineHost.Frame();

            var pro = Object.FindObjectsOfType<TextMeshPro>();
            Assert.Equal(5, pro.Length);
            Assert.All(pro, t => { Assert.Equal("@", t.text); Assert.Equal(96, t.fontSize); Assert.Equal(new Color(1, 1, 0, 1), t.color); });
            var meshes = Object.FindObjectsOfType<TextMesh>();
            Assert.Equal(3, meshes.Length);
            Assert.All(meshes, t => { Assert.Equal("@", t.text); Assert.Same(legacy.TheFont.material, t.GetComponent<Renderer>().sharedMaterial); });
        }

        [Fact]
        public void DraggableTransformFollowsTheDragItWasPressedOnAndStopsAtTheRelease()
        {
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
            var box = new GameObject("Box");
            box.AddComponent<BoxCollider>();
            box.AddComponent<DraggableTransform>();
            EngineHost.MousePosition = new Vector3(960, 540, 0);
            EngineHost.Frame();

            EngineHost.PressOn(box);
            EngineHost.Frame();
            for (int i = 1; i <= 3; i++)
            {
                EngineHost.MousePosition = new Vector3(960 + 20 * i, 540 + 10 * i, 0);
                EngineHost.Frame();
            }
            EngineHost.Frame();
            // From (960, 540) the pointer moved 60 by 30 pixels in three steps, and the box is
            // expected to have moved by the same (60, 30, 0) in world units.
            Assert.Equal(new Vector3(60, 30, 0), box.transform.position);

            // After the button is released, moving the pointer to (0, 0) must leave the box where
            // the drag ended.
            EngineHost.SetMouseButton(0, false);
            EngineHost.Frame();
            EngineHost.MousePosition = new Vector3(0, 0, 0);
            EngineHost.Frame();
            EngineHost.Frame();
            Assert.Equal(new Vector3(60, 30, 0), box.transform.position);
        }

        sealed class VertexCount : MonoBehaviour, IMeshModifier
        {
            public int Count = -1;
            /// <summary>
            /// GetUIVertexStream hands back a triangle list, so a quad counts 6 and nothing drawn
            /// counts 0; Count stays -1 if ModifyMesh is never called.
            /// </summary>
            public void ModifyMesh(VertexHelper verts) { var l = new List<UIVertex>(); verts.GetUIVertexStream(l); Count = l.Count; }
        }

        [Fact]
        public void Empty4RaycastTakesAClickAndDrawsNothing()
        {
            var hit = new GameObject("Hit");
            var empty = hit.AddComponent<Empty4Raycast>();
            var clicks = 0;
            hit.AddComponent<Button>().onClick.AddListener(() => clicks++);
            var drawn = hit.AddComponent<VertexCount>();
            var image = new GameObject("Image");
            image.AddComponent<Image>();
            var imageDrawn = image.AddComponent<VertexCount>();
            EngineHost.Frame();

            Assert.True(empty.raycastTarget);
            Assert.True(EngineHost.Click(hit));
            Assert.Equal(1, clicks);
            // Empty4Raycast stays a raycast target that passes the Button's click, yet hands no
            // vertices on, while a plain Image draws its 6.
            Assert.Equal(0, drawn.Count);
            Assert.Equal(6, imageDrawn.Count);
        }
    }
}
