namespace solnerex.core.data
{
    /// <summary>
    /// Called when a LoadableData enters or leaves a load state, with its view model.
    /// </summary>
    public delegate void EnterExitLoadHandler(LoadableDataViewModel viewModel);
}
