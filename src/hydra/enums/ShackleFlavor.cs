namespace hydra.enums
{
    /// <summary>
    /// Chain is set to 0 explicitly, so it equals Default. Web and Ice continue from Chain and get
    /// 1 and 2.
    /// </summary>
    public enum ShackleFlavor
    {
        Default,
        Chain = 0, // same as default
        Web,
        Ice,
    }
}
