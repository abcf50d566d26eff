/*
 * Lists the coordinate pairs a selection may pick, read from JSON validCoordinates.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;


public class CoordinateTargetInfo : TargetInformation
{
    [JsonName("validCoordinates")]
    public List<Tuple<int, int>> ValidCoordinates;
}
