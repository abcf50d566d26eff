/*
 * One contract looks up a typed server setting by integer key. The other registers a setting
 * definition under an integer key.
 */
namespace solnerex.core.settings.serverSettings {
    public interface IServerSettingQuerySource<T> {
        ServerSetting<T> GetServerSettingByKey(int key);
    }

    public interface IUniqueKeyRegistry {
        void registerKey(int key, ISettingDefinition setting);
    }
}
