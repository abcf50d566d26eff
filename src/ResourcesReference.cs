/*
 * Declares an empty attribute that carries no data or behavior.
 */
using System;

public class ResourcesReference : Attribute
{
}
