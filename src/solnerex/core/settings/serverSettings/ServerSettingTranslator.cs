/*
 * Lets callers read and write settings of type T over a ServerSettingStorage that holds only ints,
 * using two conversion delegates given at construction. Load reads through storage.Get and
 * converts with fromStorage. Store converts with toStorage and passes a SaveOne request to
 * storage.Save, and DeleteKey passes a DeleteOne. Both return the request they passed, so the
 * caller can follow it.
 */
using System;

namespace solnerex.core.settings.serverSettings {
    public class ServerSettingTranslator<T> {
        public delegate T FromStorage(int value);

        public delegate int ToStorage(T value);

        private readonly ServerSettingStorage storage;
        private readonly FromStorage fromStorage;
        private readonly ToStorage toStorage;

        public ServerSettingTranslator(ServerSettingStorage storage, FromStorage fromStorage, ToStorage toStorage) {
            if (storage == null) {
                throw new ArgumentNullException("Storage null.");
            }

            if (fromStorage == null) {
                throw new ArgumentNullException("FromStorage null.");
            }

            if (toStorage == null) {
                throw new ArgumentNullException("ToStorage null.");
            }

            this.storage = storage;
            this.fromStorage = fromStorage;
            this.toStorage = toStorage;
        }

        /// <summary>
        /// fromStorage runs only when Get finds the key; on a miss value becomes default(T) (for
        /// example 0 or null) and false is returned.
        /// </summary>
        public bool Load(int key, out T value) {
            int storedValue;
            if (storage.Get(key, out storedValue)) {
                value = fromStorage(storedValue);
                return true;
            }

            value = default(T);
            return false;
        }

        public save.SaveOne Store(int key, T value) {
            save.SaveOne request = new save.SaveOne(key, toStorage(value));
            storage.Save(request);

            return request;
        }

        public save.DeleteOne DeleteKey(int key) {
            save.DeleteOne request = new save.DeleteOne(key);
            storage.Save(request);

            return request;
        }
    }
}
