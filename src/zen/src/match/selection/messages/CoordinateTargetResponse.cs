/*
 * Holds a chosen x and y and serialises them as a dictionary. The name entry is the fixed string
 * CoordinateTargetResponse, and the pair goes under locationX and locationY.
 */
using System.Collections.Generic;

namespace zen.src.match.selection.messages
{
    public class CoordinateTargetResponse : TargetResponse
    {
        public readonly int x;
        public readonly int y;

        public CoordinateTargetResponse(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// For example, (2, 5) yields the entries name, locationX = 2 and locationY = 5.
        /// </summary>
        public override object ToJSON()
        {
            Dictionary<string, object> json = new Dictionary<string, object>();
            json.Add("name", "CoordinateTargetResponse");
            json.Add("locationX", this.x);
            json.Add("locationY", this.y);
            return json;
        }
    }
}
