/*
 * Places an overlay element beside a screen rectangle. Both public overloads pass the element's
 * transform and a callback for its screen rect to one private routine. That routine parents and
 * zeroes the element, measures its screen rect, moves the rect to the side, corner or center of
 * the area named by the orientation, shifts it back inside the camera's pixel rect, then turns the
 * rect's center into a world point at the parent's screen depth and adds a world offset.
 */
using UnityEngine;
using System;
using solnerex.core.layout.screen;
using solnerex.core.camera; 

public static class OverlayUtil {


    public static void PositionOverlayRelativeToRect ( IDWDElement element, Transform elementParent, Camera elementCamera,
        ScreenRect area, OrientToRect orientation, Vector2 offset ) {

        // The rect is fetched through a lambda so that it is measured after the private routine
        // has reparented and zeroed the element, not before.
        positionOverlayRelativeToRect ( element.transform, () => elementCamera.ElementScreenRect(element), elementParent, elementCamera, area, orientation, offset);
      

    }

    public static void PositionOverlayRelativeToRect ( MonoBounds element, Transform elementParent, Camera elementCamera,
        ScreenRect area, OrientToRect orientation, Vector2 offset ) {

        positionOverlayRelativeToRect ( element.transform, () => elementCamera.ElementScreenRect(element), elementParent, elementCamera, area, orientation, offset);
      
    }



    private static void positionOverlayRelativeToRect ( Transform element, Func<ScreenRect> getScreenRect, Transform elementParent,
        Camera elementCamera, ScreenRect area, OrientToRect orientation, Vector2 offset ) {

        // This must come before getScreenRect so the measurement reflects the element under its
        // new parent; afterwards only the width and height are used, since every case overwrites X
        // and Y.
        element.ParentToAndZero(elementParent);

        Vector3 newWPosition = Vector3.zero;

        ScreenRect bound = getScreenRect();

        
        // Horizontal candidates: centered on the area, wholly left of it, flush with its left
        // edge, ending at its right edge, or starting at its right edge. With area Left 100, Right
        // 300 and element width 50 they are 175, 50, 100, 250 and 300.
        float minWidthOffset = area.Center.x-bound.Width/2;
        float leftWidthOffset = area.Left-bound.Width;
        float leftOffset = area.Left;
        float rightWidthOffset = area.Right-bound.Width;
        float rightOffset = area.Right;
        
       

        // The same five choices vertically, built from Bottom and Top.
        float minHeightOffset = area.Center.y-bound.Height/2;
        float bottomHeightOffset = area.Bottom-bound.Height;
        float bottomOffset = area.Bottom;
        float topHeightOffset = area.Top-bound.Height;
        float topOffset = area.Top;

        // Each orientation takes one horizontal and one vertical candidate; MiddleCenter and any
        // value not listed center the element on the area.
        switch (orientation) {
            case OrientToRect.BottomCenter: 

                bound.X = minWidthOffset; 
                bound.Y = bottomHeightOffset;

                break;
            case OrientToRect.BottomLeftBaseline: 
            
                bound.X = leftOffset; 
                bound.Y = bottomHeightOffset;

                break;
            case OrientToRect.BottomRightBaseline: 

                bound.X = rightWidthOffset; 
                bound.Y = bottomHeightOffset;

                break;
         
            case OrientToRect.LeftMiddle: 
            
                bound.X = leftWidthOffset; 
                bound.Y = minHeightOffset;

                break;

            

            case OrientToRect.LeftBottomBaseline: 
            
                bound.X = leftWidthOffset; 
                bound.Y = bottomOffset;

                break;


            case OrientToRect.LeftTopBaseline: 
            
                bound.X = leftWidthOffset; 
                bound.Y = topHeightOffset;

                break;

            case OrientToRect.RightMiddle: 
            
                bound.X = rightOffset; 
                bound.Y = minHeightOffset;

                break;

            
            case OrientToRect.RightBottomBaseline: 

                bound.X = rightOffset; 
                bound.Y = bottomOffset;

                break;


            case OrientToRect.RightTopBaseline: 
            
                bound.X = rightOffset; 
                bound.Y = topHeightOffset;

                break;

            case OrientToRect.TopCenter: 

                bound.X = minWidthOffset; 
                bound.Y = topOffset;

                break;

            
            case OrientToRect.TopLeftBaseline: 
            
                bound.X = leftOffset; 
                bound.Y = topOffset;

                break;

            
            case OrientToRect.TopRightBaseline: 

                bound.X = rightWidthOffset; 
                bound.Y = topOffset;

                break;

            
            case OrientToRect.MiddleCenter:
            default: 

                bound.X = minWidthOffset; 
                bound.Y = minHeightOffset;

                break;
        }

        // The camera's pixel rect bounds the overlay; pixelRect is cast to ScreenRect.
        ScreenRect cameraBound = (ScreenRect) elementCamera.pixelRect;

        // A rect wider than the camera gets X set to half the camera width; otherwise it is
        // shifted just far enough to bring the one overflowing side inside. With camera Left 0 and
        // bound Left -30, X grows by 30.
        if (bound.Size.x > cameraBound.Width) {
            bound.X = (cameraBound.Width / 2);
        }
        else 
        if (bound.Left < cameraBound.Left) {
            bound.X = bound.X + (cameraBound.Left - bound.Left);
        }
                    
            else if (bound.Right > cameraBound.Right) {

                bound.X = bound.X + (cameraBound.Right - bound.Right);
            }

        

        // The same rule vertically, against the camera's height, bottom and top.
        if (bound.Size.y > cameraBound.Height) {

            bound.Y = (cameraBound.Height / 2);

        } else if (bound.Bottom < cameraBound.Bottom) {

            bound.Y = bound.Y + (cameraBound.Bottom - bound.Bottom);

        } else if (bound.Top > cameraBound.Top) {

            bound.Y = bound.Y + (cameraBound.Top - bound.Top);

        }

        // The rect center becomes the screen point, given the parent's screen depth so
        // ScreenToWorldPoint lands on the parent's depth plane.
        newWPosition = bound.Center.ToV3();

        var worldPoint = elementCamera.WorldToScreenPoint(elementParent.transform.position);

        newWPosition.z = worldPoint.z;

        newWPosition = elementCamera.ScreenToWorldPoint(newWPosition);

        // The offset is added in world units after conversion, not in pixels, and z is kept.
        if (offset.x != 0 || offset.y != 0) {

            float x = newWPosition.x + offset.x;
            float y = newWPosition.y + offset.y;
            float z = newWPosition.z;
            newWPosition = new Vector3 (x, y, z);

        }

        // A world position is set, so the element stays under the parent chosen at the start.
        element.position = newWPosition;
    }




    

}
