/*
 * A circular drag handle for whiteboard buttons. It draws itself with SkiaSharp, hit-tests touches
 * against Radius, and follows one finger while it is dragged. ProcessTouchEvent is a small state
 * machine over Pressed, Moved, Released and Cancelled that keeps Start, touchId and previousPoint
 * between calls, so moves and the release only count after a press inside the circle. On release
 * it compares the drop location with the left or right handles of the other buttons. For each
 * allowed match it adds a ConnectedWhiteboardBtns pair and a history entry, and in most branches
 * it puts the handle back where the drag began.
 */
using garteNex.Enums;
using garteNex.Managers;
using garteNex.Models;
using garteNex.UIObjects;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.ObjectModel;

namespace garteNex.SkiaRendering
{
    /// <summary>
    /// Each instance is one handle, and its Center is compared directly with touch locations, so
    /// both must be in the same canvas coordinates.
    /// </summary>
    public class TouchPoint
    {
        /// <summary>
        /// Center as it was at the press that began a drag; the release branches write it back so
        /// the handle snaps home after a drop.
        /// </summary>
        private SKPoint Start;
        private SKPaint paint = new SKPaint() { Style = SKPaintStyle.Fill };
        /// <summary>
        /// True from an accepted press until the matching release or any cancel; while true,
        /// further presses are ignored, so only one finger drags at a time.
        /// </summary>
        private bool isBeingDragged;
        /// <summary>
        /// Id of the touch that started the drag; Moved and Released events carrying any other id
        /// are ignored.
        /// </summary>
        private long touchId;
        /// <summary>
        /// Last location seen for the tracked touch; moves are applied as deltas from it, so the
        /// handle keeps its offset from the finger instead of jumping its centre under it.
        /// </summary>
        private SKPoint previousPoint;

        /// <summary>
        /// Hit radius used by both PointInCircle and PointDifference, which makes the touchable and
        /// droppable area wider than the 12-unit disc that is drawn.
        /// </summary>
        public float Radius { get; set; } = 40.0f;
        /// <summary>
        /// Radius of the disc Paint draws; the gradient in Paint has its own fixed radius of 12, so
        /// raising this alone enlarges the disc while Clamp fills the extra ring with Color2.
        /// </summary>
        public float visibileRadius { get; set; } = 12f;
        public SKColor Color1 { get; set; } = new SKColor(122, 122, 122);
        public SKColor Color2 { get; set; } = new SKColor(79, 79, 79, 255);
        /// <summary>
        /// Fill for Paint2's rectangle; an alpha of 40 out of 255 leaves it mostly transparent.
        /// </summary>
        internal SKColor backColour { get; set; } = SKColors.LightPink.WithAlpha(40);
        public TouchPoint()
        {
        }

        /// <summary>
        /// The parameterless constructor leaves Center at (0,0); this one places the handle at the
        /// given canvas position.
        /// </summary>
        public TouchPoint(float x, float y)
        {
            Center = new SKPoint(x, y);
        }

        public SKPoint Center { get; set; }

        /// <summary>
        /// Draws an antialiased disc with a radial gradient that is pure Color1 out to 20% of its
        /// 12-unit radius (2.4 units), blends to Color2 by 12 units, and stays Color2 beyond that.
        /// A new paint is built and disposed on every call.
        /// </summary>
        public void Paint(SKCanvas canvas)
        {
            using (var fillPaint = new SKPaint())
            {
                fillPaint.IsAntialias = true;
                fillPaint.Shader = SKShader.CreateRadialGradient(
                Center,
                12f,
                new SKColor[] { Color1, Color2 },
                new[] { 0.2f, 1 },
                SKShaderTileMode.Clamp);
                canvas.DrawCircle(Center.X, Center.Y, visibileRadius, fillPaint);
            }
        }

        /// <summary>
        /// Draws a backColour rectangle from 10 units left of and above Center to 60 right and 30
        /// below, so for Center (100,100) it covers (90,90) to (160,130), a 70 by 40 box lying
        /// mostly to the right.
        /// </summary>
        public void Paint2(SKCanvas canvas)
        {
            using (SKPaint sKPaint = new SKPaint())
            {
                sKPaint.IsAntialias = true;
                sKPaint.Color = backColour;
                canvas.DrawRect(new SKRect(Center.X - 10f, Center.Y - 10f, Center.X + 60f, Center.Y + 30f), sKPaint);
            }
        }

        /// <summary>
        /// Pure hit test: true only for a press inside Radius of Center, false for every other
        /// action; id and the drag state are neither read nor changed.
        /// </summary>
        public bool CustomTouchEvent(long id, SKTouchAction actionType, SKTouchEventArgs args)
        {
            switch (actionType)
            {
                case SKTouchAction.Pressed:
                    if (PointInCircle(args.Location))
                    {
                        return true;
                    }
                    else return false;
            }
            return false;
        }
        /// <summary>
        /// Returns true only when a tracked drag moved or was released by its own touch id; a press
        /// that starts a drag, a cancel, and events from other touches return false. The deviceType
        /// of whiteBoard chooses which candidates in whiteBoardList may be linked.
        /// </summary>
        public bool ProcessTouchEvent(WhiteBoardBtn whiteBoard, ObservableCollection<WhiteBoardBtn> whiteBoardList,
                                    ObservableCollection<ConnectedWhiteboardBtns> ConnectedButtons,
                                      long id, SKTouchAction type, SKPoint location)
        {
            bool isInTouch = false;
            // Shared history instance; each link made on release records one HistoryEnum.connected
            // entry.
            HistoryManager historyManager = HistoryManager.GetInstance();
            switch (type)
            {
                case SKTouchAction.Pressed:
                    if (!isBeingDragged)
                    {
                        if (PointInCircle(location))
                        {
                            // Remember where the drag began and the first finger position;
                            // isInTouch stays false, so a press alone is not reported as handled.
                            Start = Center;
                            isBeingDragged = true;
                            touchId = id;
                            previousPoint = location;
                            isInTouch = false;
                        }
                    }
                    break;

                case SKTouchAction.Moved:
                    if (isBeingDragged)
                    {
                        // Moves from any other finger are dropped, and with no drag active nothing
                        // changes.
                        if (touchId == id)
                        {
                            // Incremental move: with previousPoint (100,100) and location
                            // (110,95), Center shifts by (10,-5).
                            Center += (location - previousPoint);
                            previousPoint = location;
                            isInTouch = true;
                        }
                    }
                    break;

                case SKTouchAction.Released:
                    if (isBeingDragged)
                    {
                        if (touchId == id)
                        {
                            // Applies the last delta so Center reflects the drop; the tests below
                            // compare the raw touch location, not Center, with the other handles.
                            Center += (location - previousPoint);
                            // Every item is checked and the loop never stops early, so one drop
                            // links every matching handle within Radius of the location. Nothing
                            // here looks for an existing pair, so dropping on the same handle
                            // again adds another entry. With an empty list no branch runs and
                            // Center stays where it was dropped.
                            foreach (var item in whiteBoardList)
                            {
                                // The switch is on the dragged button's own type. In most branches
                                // the item's left handle is tested when the item becomes rightBtn,
                                // and its right handle when it becomes leftBtn.
                                switch (whiteBoard.deviceType)
                                {
                                    // Occupancy feeds presence and absence devices through their
                                    // left handles.
                                    case DeviceType.occupancy:
                                        if (item.deviceType == DeviceType.presence || item.deviceType == DeviceType.absence)
                                        {
                                            if (PointDifference(item.touchPointLeft.Center, location))
                                            {
                                                // Occupancy is the sender here, so it is stored as
                                                // leftBtn and the matched sensor as rightBtn.
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = whiteBoard, rightBtn = item });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                        }
                                        // Snap back after each item is examined; because the reset
                                        // sits inside the loop, the drop position is discarded as
                                        // soon as any item has been visited.
                                        Center = Start;
                                        break;
                                    case DeviceType.clock:
                                        if (item.deviceType == DeviceType.cctDynamic || item.deviceType == DeviceType.rgbCycle
                                            || item.deviceType == DeviceType.rtcPolicy)
                                        {
                                            if (PointDifference(item.touchPointLeft.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = whiteBoard, rightBtn = item });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                        }
                                        Center = Start;
                                        break;
                                    case DeviceType.switchType:
                                        {
                                            if (item.deviceType == DeviceType.wallSwitch)
                                            {
                                                if (PointDifference(item.touchPointLeft.Center, location))
                                                {
                                                    ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = whiteBoard, rightBtn = item });
                                                    historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                                }
                                            }
                                            Center = Start;
                                        }
                                        break;
                                    // Lights only receive. The policy feeding them is stored as
                                    // leftBtn and is matched on its right handle.
                                    case DeviceType.singleColour:
                                        if (item.deviceType == DeviceType.presence || item.deviceType == DeviceType.absence
                                            || item.deviceType == DeviceType.dlh || item.deviceType == DeviceType.wallSwitch)
                                        {
                                            if (PointDifference(item.touchPointRight.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = item, rightBtn = whiteBoard });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                        }
                                        Center = Start;
                                        break;
                                    case DeviceType.cctColour:
                                        if (item.deviceType == DeviceType.presence || item.deviceType == DeviceType.dlh
                                            || item.deviceType == DeviceType.absence || item.deviceType == DeviceType.wallSwitch
                                            || item.deviceType == DeviceType.cctDynamic)
                                        {
                                            if (PointDifference(item.touchPointRight.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = item, rightBtn = whiteBoard });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }

                                        }
                                        Center = Start;
                                        break;
                                    case DeviceType.rgbLight:
                                        if (item.deviceType == DeviceType.rgbCycle)
                                        {
                                            if (PointDifference(item.touchPointRight.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = item, rightBtn = whiteBoard });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                        }
                                        Center = Start;
                                        break;
                                    // The three sensor types share one rule: they are fed by
                                    // occupancy and feed the light types, so which of the two is
                                    // leftBtn depends on the kind of item matched.
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.dlh:
                                        if (item.deviceType == DeviceType.occupancy)
                                        {
                                            if (PointDifference(item.touchPointRight.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = item, rightBtn = whiteBoard });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                            Center = Start;


                                        }
                                        else if (item.deviceType == DeviceType.singleColour || item.deviceType == DeviceType.cctColour)
                                        {
                                            if (PointDifference(item.touchPointLeft.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = whiteBoard, rightBtn = item });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                            Center = Start;
                                        }
                                        else
                                        {

                                            // Any other item type makes no link but still snaps
                                            // the handle back.
                                            Center = Start;
                                        }
                                        break;
                                    // cctDynamic links to a cctColour light as sender and to a
                                    // clock as receiver, so leftBtn and rightBtn swap between the
                                    // two branches.
                                    case DeviceType.cctDynamic:
                                        if (item.deviceType == DeviceType.cctColour)
                                        {
                                            if (PointDifference(item.touchPointLeft.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = whiteBoard, rightBtn = item });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                        }
                                        else if (item.deviceType == DeviceType.clock)
                                        {
                                            if (PointDifference(item.touchPointLeft.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = item, rightBtn = whiteBoard });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                        }
                                        Center = Start;
                                        break;
                                    case DeviceType.rgbCycle:
                                        if (item.deviceType == DeviceType.rgbLight)
                                        {
                                            if (PointDifference(item.touchPointLeft.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = whiteBoard, rightBtn = item });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                        }
                                        else if (item.deviceType == DeviceType.clock)
                                        {
                                            if (PointDifference(item.touchPointLeft.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = item, rightBtn = whiteBoard });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                        }
                                        Center = Start;
                                        break;
                                    // Like the sensors, a wall switch is fed by a switchType
                                    // button and feeds single-colour or CCT lights.
                                    case DeviceType.wallSwitch:
                                        if (item.deviceType == DeviceType.switchType)
                                        {
                                            if (PointDifference(item.touchPointRight.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = item, rightBtn = whiteBoard });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                            Center = Start;

                                        }
                                        else if (item.deviceType == DeviceType.singleColour || item.deviceType == DeviceType.cctColour)
                                        {
                                            if (PointDifference(item.touchPointLeft.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = whiteBoard, rightBtn = item });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                            Center = Start;
                                        }
                                        else
                                        {

                                            Center = Start;
                                        }
                                        break;
                                    // An rtcPolicy is fed by a clock and feeds the two light
                                    // types.
                                    case DeviceType.rtcPolicy:
                                        if (item.deviceType == DeviceType.singleColour || item.deviceType == DeviceType.cctColour)
                                        {
                                            if (PointDifference(item.touchPointLeft.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = whiteBoard, rightBtn = item });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                            Center = Start;
                                        }
                                        else if (item.deviceType == DeviceType.clock)
                                        {
                                            if (PointDifference(item.touchPointRight.Center, location))
                                            {
                                                ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = item, rightBtn = whiteBoard });
                                                historyManager.Add(new HistoryObj(HistoryEnum.connected));
                                            }
                                        }
                                        else
                                        {

                                            Center = Start;
                                        }
                                        break;

                                    // Types with no rule here neither link nor snap back for this
                                    // item.
                                    default:
                                        break;
                                }
                            }
                            // The drag ends only for the tracking touch, after all items have been
                            // examined.
                            isBeingDragged = false;
                            isInTouch = true;
                        }
                    }
                    break;

                case SKTouchAction.Cancelled:
                    // Cancel ends any drag whatever its id and does not restore Start, so Center
                    // keeps the offset that earlier Moved events applied.
                    isBeingDragged = false;
                    break;
            }
            return isInTouch;
        }

        /// <summary>
        /// Removes every pair whose leftBtn is btn, but only when btn's own type differs from
        /// deviceType. The pair's rightBtn is never examined, so either all of btn's outgoing pairs
        /// go or none do.
        /// </summary>
        private void UnlinkOtherLightTypes(ObservableCollection<ConnectedWhiteboardBtns> connectedButtons, WhiteBoardBtn btn, DeviceType deviceType)
        {
            // Matches are collected first and removed afterwards, because changing an
            // ObservableCollection while a foreach walks it throws InvalidOperationException.
            var removeItems = new ObservableCollection<ConnectedWhiteboardBtns>();
            foreach (var item in connectedButtons)
            {
                if (item.leftBtn == btn && btn.deviceType != deviceType)
                {
                    removeItems.Add(item);
                }
            }
            for (int i = 0; i < removeItems.Count; i++)
            {
                connectedButtons.Remove(removeItems[i]);
            }
        }

        /// <summary>
        /// Compares squared distance with Radius squared, so no square root is needed. With Radius
        /// 40 the limit is 1600: an offset of (20,30) gives 1300 and hits, (30,30) gives 1800 and
        /// misses, and a point exactly 40 away misses because the test is strict.
        /// </summary>
        private bool PointInCircle(SKPoint pt)
        {
            return Math.Pow(pt.X - Center.X, 2) + Math.Pow(pt.Y - Center.Y, 2) < Radius * Radius;
        }

        /// <summary>
        /// Same strict squared-distance test between two arbitrary points, with this handle's
        /// Radius serving as the snapping distance for drops onto another button's handle.
        /// </summary>
        private bool PointDifference(SKPoint pt, SKPoint pt2)
        {
            return Math.Pow(pt.X - pt2.X, 2) + Math.Pow(pt.Y - pt2.Y, 2) < Radius * Radius;
        }
    }
}
