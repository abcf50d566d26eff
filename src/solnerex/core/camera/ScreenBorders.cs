/*
 * Computes the pixel rectangle of a camera's viewport after inset borders are removed from each
 * side. Each setter marks the model dirty only on a real change. Reading Version copies the
 * current screen size and camera rect through the same setters, so a window resize or rect change
 * bumps the version with no explicit call. Rect recomputes only when the version differs from the
 * one last cached. DrawGizmos projects that rectangle's corners into the scene for display.
 */
using System.Linq;
using UnityEngine;

namespace solnerex.core.camera
{
    public class ScreenBorders : VersionedModel
    {
        private Camera unsafeCamera;
        private int unsafeLeft;
        private int unsafeRight;
        private int unsafeTop;
        private int unsafeBottom;
        private int unsafeScreenWidth;
        private int unsafeScreenHeight;
        private Rect unsafeCamRect;

        public Camera Camera
        {
            get { return unsafeCamera; }
            set
            {
                if (unsafeCamera != value)
                {
                    unsafeCamera = value;
                    markDirty();
                }
            }
        }

        public int Left
        {
            get { return unsafeLeft; }
            set
            {
                if (unsafeLeft != value)
                {
                    unsafeLeft = value;
                    markDirty();
                }
            }
        }

        public int Right
        {
            get { return unsafeRight; }
            set
            {
                if (unsafeRight != value)
                {
                    unsafeRight = value;
                    markDirty();
                }
            }
        }

        public int Top
        {
            get { return unsafeTop; }
            set
            {
                if (unsafeTop != value)
                {
                    unsafeTop = value;
                    markDirty();
                }
            }
        }

        public int Bottom
        {
            get { return unsafeBottom; }
            set
            {
                if (unsafeBottom != value)
                {
                    unsafeBottom = value;
                    markDirty();
                }
            }
        }

        private int screenWidth
        {
            get { return unsafeScreenWidth; }
            set
            {
                if (unsafeScreenWidth != value)
                {
                    unsafeScreenWidth = value;
                    markDirty();
                }
            }
        }

        private int screenHeight
        {
            get { return unsafeScreenHeight; }
            set
            {
                if (unsafeScreenHeight != value)
                {
                    unsafeScreenHeight = value;
                    markDirty();
                }
            }
        }

        private Rect camRect
        {
            get { return unsafeCamRect; }
            set
            {
                if (unsafeCamRect != value)
                {
                    unsafeCamRect = value;
                    markDirty();
                }
            }
        }

        public override ulong Version
        {
            get
            {
                screenWidth = Screen.width;
                screenHeight = Screen.height;
                // Without a camera the stored rect is left as it was; recalculateRect then returns
                // an empty ScreenRect.
                if (Camera != null)
                {
                    camRect = Camera.rect;
                }
                return base.Version;
            }
        }

        private ScreenRect rect;
        private ulong cachedRect;

        public ScreenRect Rect
        {
            get
            {
                recalculateRect();
                return rect;
            }
        }

        private void recalculateRect()
        {
            // Both Version reads also refresh the screen size and camera rect.
            if (cachedRect != Version)
            {
                cachedRect = Version;
                if (Camera == null)
                {
                    rect = new ScreenRect();
                }
                else
                {
                    // Screen space starts at the bottom-left, so Bottom shifts y while Top only
                    // shrinks the height. With a full-screen rect on a 1920x1080 screen and
                    // borders Left 10, Right 20, Top 30, Bottom 40, the values passed are 10, 40,
                    // 1890, 1010.
                    rect = new ScreenRect(
                        camRect.x * screenWidth + Left,
                        camRect.y * screenHeight + Bottom,
                        camRect.width * screenWidth - Left - Right,
                        camRect.height * screenHeight - Top - Bottom
                        );
                }
            }
        }

        public void DrawGizmos(Color color)
        {
            // float.Epsilon puts the outline just beyond each ray's origin.
            DrawGizmos(color, float.Epsilon);
        }

        public void DrawGizmos(Color color, float depth)
        {
            recalculateRect();
            
            if (Camera != null)
            {
                Gizmos.color = color;
                ScreenRect local = Rect;
                Vector2[] positions =
                    {
                        new Vector2(local.Left, local.Bottom),
                        new Vector2(local.Left, local.Top),
                        new Vector2(local.Right, local.Top),
                        new Vector2(local.Right, local.Bottom)
                    };
                // Each screen corner becomes a world point at the given distance along its camera
                // ray. The four lines then close the loop left-bottom, left-top, right-top,
                // right-bottom.
                Vector3[] corners = positions.Select(point => Camera.ScreenPointToRay(point).GetPoint(depth)).ToArray();
                Gizmos.DrawLine(corners[0], corners[1]);
                Gizmos.DrawLine(corners[1], corners[2]);
                Gizmos.DrawLine(corners[2], corners[3]);
                Gizmos.DrawLine(corners[3], corners[0]);
            }
        }
    }
}
