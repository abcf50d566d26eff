namespace cardinal.src.prefabs.tagModules
{
    /// <summary>
    /// Typed factory: Create gives the module's default, and the untyped TryParse forwards to the
    /// typed one.
    /// </summary>
    public abstract class ModuleFactory<T> : IModuleFactory where T : TagModule, new()
    {
        public TagModule Create()
        {
            return new T();
        }

        public bool TryParse(string value, out TagModule module)
        {
            T typed;
            bool result = TryParse(value, out typed);
            module = typed;
            return result;
        }

        public abstract bool TryParse(string value, out T module);
    }
}
