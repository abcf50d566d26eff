/*
 * Carries an action's source entity, an arbitrary target and named parameters. Where and
 * WithTarget return new contexts rather than changing the one they are called on.
 */
using System;
using System.Collections.Generic;
using offlinePlay.offlineEntities;

namespace offlinePlay.offlineContext {
    public class OfflineContext {
        private object target;
        public OfflineEntity Source;
        private Dictionary<string, object> parameters = new Dictionary<string, object>();

        public OfflineContext(OfflineContext context) {
            Source = context.Source;
            // Parameter entries are copied into a new dictionary, but the values themselves are
            // shared.
            foreach (var kv in context.Parameters) {
                parameters[kv.Key] = kv.Value;
            }
            target = context.target;
        }

        public OfflineContext(OfflineEntity source) {
            Source = source;
            target = source;
        }

        public OfflineContext(OfflineEntity source, object target) {
            Source = source;
            this.target = target;
        }

        public OfflineEntity Target { get {
            return GetTarget<OfflineEntity>();
        } }
        public Dictionary<string, object> Parameters { get { return parameters; } }

        public OfflineContext Where(string key, object value) {
            var out_ = new OfflineContext(this);
            // Add throws if the key is already present in the copied parameters.
            out_.parameters.Add(key, value);
            return out_;
        }

        public T GetTarget<T>() {
            // Throws when the target is not a T, for example when Target is read on a context
            // whose target is not an OfflineEntity.
            if (!(target is T)) {
                throw new Exception("Trying to get " + target.GetType().Name + " out of a context as " + typeof(T).Name);
            }
            return (T)target;
        }

        public OfflineContext WithTarget(object target) {
            // The new context keeps the source but starts with no parameters.
            return new OfflineContext(Source, target);
        }

        public override string ToString() {
            return "[OfflineContext Source:" + Source + ", Target:" + target + "]";
        }
    }
}
