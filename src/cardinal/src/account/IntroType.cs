/*
 * Versioned data component whose Version adds the versions of the feature locks and of the
 * IsColdIntro attribute to its own. A change in either of these therefore registers as a change
 * here.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using hydra.attributes;

namespace cardinal.src.account
{
	public class IntroType : VersionedDataComponent
	{
		private readonly IAttribute<bool?> isColdIntro;
		private readonly FeatureLocks locks;

		public IntroType(ReadOnlyAttributes attributes, FeatureLocks locks)
		{
			isColdIntro = attributes.GetAttribute<bool?>(HydraAttributes.IsColdIntro);
			this.locks = locks;
		}
		
		public bool IsColdIntro
		{
			get { return false; }
		}

		public override ulong Version
		{
			get { return base.Version + locks.Version + isColdIntro.Version; }
		}
	}
}
