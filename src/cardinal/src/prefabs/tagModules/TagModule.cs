/*
 * Base for typed prefab tag modules and the registry that turns tag strings into them. On first
 * use it finds every concrete IModuleFactory type in the loaded assemblies by reflection and
 * builds one instance of each. Deserializing gives each factory the first string it parses, or a
 * module it creates itself, then sorts the list by sort order. TagModule<T> routes the untyped
 * specificity comparison to a typed one.
 */
using solnerex.core.prefabs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace cardinal.src.prefabs.tagModules
{
    public abstract class TagModule
    {
        public delegate bool TryParseModule(string value, out TagModule module);

        private static List<IModuleFactory> factories;

        private static void parseFactories()
        {
            var baseType = typeof(IModuleFactory);
            // The empty argument arrays select and call a parameterless constructor; a factory
            // type without one makes GetConstructor return null and the Invoke call throw.
            Type[] EMPTY_TYPES = new Type[] { };
            object[] EMPTY_OBJECTS = new object[] { };

            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            factories =
                // initialize new factories generically
                new List<IModuleFactory>(

                // collect all types
                assemblies.SelectMany(assembly => assembly.GetTypes())

                // filter for derived types
                .Where(type => !type.IsInterface && !type.IsAbstract && baseType.IsAssignableFrom(type))

                // construct instances of the derived types
                .Select(type => (IModuleFactory)type.GetConstructor(EMPTY_TYPES).Invoke(EMPTY_OBJECTS))
            );
        }

        protected virtual int sortOrder
        {
            get
            {
                return 0;
            }
        }

        public abstract string Serialize();

        public static List<TagModule> Deserialize(IEnumerable<string> tags)
        {
            var tagSet = new HashSet<string>(tags);
            var parsedTags = new List<TagModule>();
            Deserialize(tagSet, parsedTags);

            return parsedTags;
        }

        public static void Deserialize(HashSet<string> unparsedTags, List<TagModule> parsedModules)
        {
            // The factory list is built on the first call and reused after that.
            if (factories == null)
            {
                parseFactories();
            }

            foreach (IModuleFactory factory in factories)
            {
                TagModule module = null;

                // Removing from the set inside foreach works only because the loop breaks at once,
                // so the enumerator is never advanced after the change.
                foreach(string serialTag in unparsedTags)
                {
                    if (factory.TryParse(serialTag, out module))
                    {
                        // Removing the string stops a later factory from claiming the same tag.
                        unparsedTags.Remove(serialTag);
                        break;
                    }
                }

                // With no matching string the factory's Create supplies the module, so the result
                // holds one module per factory whether or not its tag was present.
                if (module == null)
                {
                    module = factory.Create();
                }

                parsedModules.Add(module);
            }

            // With sort orders 10 for NameTag and 30 for QualityTag, the name module comes first
            // in the list.
            parsedModules.Sort(Sort);
        }

        public static int Sort(TagModule a, TagModule b)
        {
            int comparison = 0;

            if (comparison == 0)
            {
                comparison = a.sortOrder.CompareTo(b.sortOrder);
            }

            if (comparison == 0)
            {
                // Types with equal sort order, such as InterfaceTag and QualityTag at 30, are
                // ordered by the hash code of their Type.
                comparison = a.GetType().GetHashCode().CompareTo(b.GetType().GetHashCode());
            }

            return comparison;
        }

        public static int CompareSpecificity(TagModule a, TagModule b)
        {
            // Dispatches on a's type; b must be the same module type, or the typed override throws
            // ArgumentException.
            return a.compareSpecificity(b);
        }

        protected abstract int compareSpecificity(TagModule a);
    }

    public abstract class TagModule<T> : TagModule where T : TagModule<T>
    {
        protected sealed override int compareSpecificity(TagModule other)
        {
            int comparison;

            // Comparing a NameTag with a QualityTag, for example, takes the else branch and
            // throws.
            if (other is T)
            {
                comparison = CompareSpecificity(other as T);
            }
            else
            {
                throw new ArgumentException(
                    string.Format("TagModule.CompareSpecificity: Expecting {0} got {1}", typeof(T).Name, other.GetType().Name)
                );
            }

            return comparison;
        }

        public abstract int CompareSpecificity(T other);
    }
}
