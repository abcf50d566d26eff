/*
 * Wraps a value that is fetched on demand and moves one way through NotLoaded, Loading and Loaded,
 * plus a component that averages the progress of several loading view models. Reading Data while
 * NotLoaded switches to Loading, which runs the stored request action once; assigning Data
 * switches to Loaded and hands the value to waiting handlers. Each transition fires the matching
 * exit and enter events once and then clears them, so a handler subscribed later for a state
 * already passed never runs.
 */
using System;
using solnerex.core.util;
using System.Collections.Generic;

namespace solnerex.core.data
{
    public class LoadableData<T> where T : class
    {
        public delegate void LoadableDataHandler(T loadedData);

        public event LoadableDataHandler DataHandler;

        /// <summary>
        /// Transitions are checked against the numeric order of these members, so the order
        /// NotLoaded, Loading, Loaded must be kept.
        /// </summary>
        public enum LoadableDataState { NotLoaded, Loading, Loaded }

        protected Action RequestAction;

        public LoadableDataViewModel viewModel;

        public LoadableData()
        {
            viewModel = new LoadableDataViewModel(string.Empty);
            State = LoadableDataState.NotLoaded;
        }

        public LoadableData(Action requestAction) : this()
        {
            this.RequestAction = requestAction;
        }

        public event EnterExitLoadHandler ExitingNotLoaded;

        public event EnterExitLoadHandler ExitingLoading;

        public event EnterExitLoadHandler EnteringLoading;

        public event EnterExitLoadHandler EnteringLoaded;

        private LoadableDataState _State;
        public LoadableDataState State
        {
            get { return _State; }
            private set {
                // Setting the same state is ignored, so assigning Data again while Loaded neither
                // throws nor reruns any handler; it only replaces the stored value.
                if (_State != value) {
                    LoadableDataState oldState = _State;
                    _State = value;
                    StateChange(oldState, _State);
                }
            }
        }

        private void StateChange(LoadableDataState oldState, LoadableDataState newState)
        {
            // Only forward moves pass; jumping straight from NotLoaded to Loaded is allowed and
            // fires the NotLoaded exit and the Loaded entry, but never the Loading entry or the
            // request action.
            if ((int) oldState >= (int) newState) {
                throw new ArgumentException("New state must be greater than the old state.");
            }

            switch (oldState)
            {
                case LoadableDataState.NotLoaded:
                    if (ExitingNotLoaded != null) {
                        ExitingNotLoaded(viewModel);
                        // Clearing after invoking makes each event one-shot, which matches the
                        // rule that no state is ever entered twice.
                        ExitingNotLoaded = null;
                    }
                    break;
                case LoadableDataState.Loading:
                    if (ExitingLoading != null) {
                        ExitingLoading(viewModel);
                        ExitingLoading = null;
                    }
                    break;
            }

            switch (newState)
            {
                case LoadableDataState.Loading:
                    if (EnteringLoading != null) {
                        EnteringLoading(viewModel);
                        EnteringLoading = null;
                    }
                    // and now get the data
                    if (RequestAction != null) {
                        RequestAction();
                        // Nulled after one call so Request cannot run it again; if the action
                        // assigns Data synchronously, the state becomes Loaded inside this call,
                        // firing the Loading exit and the Loaded handlers before this switch
                        // returns.
                        RequestAction = null;
                    }
                    break;
                case LoadableDataState.Loaded:
                    if (EnteringLoaded != null) {
                        EnteringLoaded(viewModel);
                        EnteringLoaded = null;
                    }
                    if (DataHandler != null) {
                        // Handlers receive _Data, which the Data setter stores before changing
                        // state, so they see the newly assigned value.
                        DataHandler(_Data);
                        DataHandler = null;
                    }
                    break;
            }
        }

        public bool IsLoaded { get { return State == LoadableDataState.Loaded; } }
        public bool IsLoading { get { return State == LoadableDataState.Loading; } }

        private T _Data;
        public T Data
        {
            get {
                // Reading while NotLoaded is what starts the fetch; reading while Loading returns
                // null without requesting again.
                if (State == LoadableDataState.Loaded) {
                    return _Data;
                } else if (State == LoadableDataState.NotLoaded) {
                    State = LoadableDataState.Loading;
                    // Rechecked because the request action may have completed synchronously and
                    // assigned Data during the state change above.
                    if (State == LoadableDataState.Loaded) {
                        return _Data;
                    }
                }
                return null;
            }
            set {
                // Assigning null still marks the data Loaded.
                _Data = value;
                State = LoadableDataState.Loaded;
            }
        }

        public void Handle(LoadableDataHandler handler)
        {
            // Reading Data here starts the request when still NotLoaded; if that completes
            // synchronously the queued handlers have already fired, so this handler is called
            // directly instead of being added to DataHandler, which would never fire again.
            if (Data != null || State == LoadableDataState.Loaded) {
                handler(Data);
            } else {
                DataHandler += handler;
            }
        }

        public void Await(Action action)
        {
            // Discards the data so the action runs on exactly the schedule Handle gives.
            Handle((x) => action());
        }

        public void Request()
        {
            // Runs the request without entering Loading, so EnteringLoading does not fire now;
            // because the action is then cleared, a later Data read switches to Loading without
            // requesting again.
            if (State == LoadableDataState.NotLoaded && RequestAction != null) {
                RequestAction();
                RequestAction = null;
            }
        }
        
        public static implicit operator T(LoadableData<T> data)
        {
            // Converting a NotLoaded instance therefore starts the request, and yields null unless
            // it completes synchronously.
            return data.Data;
        }
    }

    /// <summary>
    /// Combines several loading view models into one progress value and one version.
    /// </summary>
    public class LoadableDataComponent : solnerex.core.data.composition.VersionedDataComponent
    {
        public List<LoadableDataViewModel> ViewModels;

        public LoadableDataComponent(List<LoadableDataViewModel> viewModels)
        {
            this.ViewModels = viewModels;
        }

        public float Progress
        {
            get
            {
                // An empty list counts as fully loaded; otherwise the result is the mean, so
                // progresses 0.5 and 1 give 0.75.
                if (ViewModels.Count == 0) {
                    return 1f;
                } else {
                    float progress = 0f;
                    foreach (var vm in ViewModels) {
                        progress += vm.Progress;
                    }
                    return (progress / ViewModels.Count);
                }
            }
        }

        public override ulong Version
        {
            get {
                // Sums the base Version with every child's Version, so a change in a child's
                // version shows up as a different total.
                ulong v = 0;
                foreach (var sub in ViewModels) {
                    v += sub.Version;
                }
                return base.Version + v;
            }
        }

        public override string ToString()
        {
            return string.Format("LoadableDataComponent\n  Progress = {0}\n  Models ({1})", Progress, StringUtil.JoinString(ViewModels, ", "));
        }
    }
}
