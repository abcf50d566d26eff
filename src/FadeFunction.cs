/// <summary>
/// Maps how far a fade has come (0 to 1) to the alpha shown.
/// </summary>
public delegate float FadeFunction(float percentComplete);
