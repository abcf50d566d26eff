/*
 * Registers a mesh with the nearest MeshCombiner above it and exposes its shared mesh and world
 * matrix. Version rises each time the object's active-in-hierarchy state flips, and that state is
 * checked only when Version is read. Pieces marked forceRebuild also ask the combiner to rebuild
 * when enabled and disabled.
 */
using System;
using UnityEngine;

namespace cardinal.src.rendering
{
	[RequireComponent(typeof(MeshFilter))]
	public class MeshPiece : MonoBehaviour, IVersionedModel
	{
		[SerializeField] bool forceRebuild = false;
		MeshFilter filter;
		Transform cachedTransform;

		private MeshCombiner _combiner;
		/// <summary>
		/// The lookup result is cached, but while no combiner is found it stays null and the search
		/// runs again on the next access.
		/// </summary>
		private MeshCombiner combiner
		{
			get
			{
				if (_combiner == null)
				{
					_combiner = GetComponentInParent<MeshCombiner>();
				}
				return _combiner;
			}
		}

		public Mesh Mesh
		{
			get { return filter.sharedMesh; }
		}

		public Matrix4x4 LocalToWorldTranslation
		{
			get { return cachedTransform.localToWorldMatrix; }
		}

		void Start ()
		{
			if (combiner == null)
			{
				Debug.LogError("MeshPiece has no MeshCombiner above in hierarchy!! " + name, this);
			}
			init();
		}

		bool initialized;
		/// <summary>
		/// The guard makes registration happen once even though both OnEnable and Start call this;
		/// OnEnable runs before Start, so it normally registers first.
		/// </summary>
		void init ()
		{
			if (!initialized)
			{
				combiner.RegisterPiece(this);
				filter = GetComponent<MeshFilter>();
				cachedTransform = transform;

				initialized = true;
			}
		}

		void OnEnable()
		{
			init();

			if (combiner != null && forceRebuild)
			{
				// Immediate rebuild, otherwise wrong layering for a while ...
				combiner.RebuildIfNeeded();
			}
		}

		void OnDisable()
		{
			if (forceRebuild)
			{
				combiner.RebuildIfNeeded();
			}
		}

		public bool Visible
		{
			get;
			private set;
		}

		void updateState()
		{
			bool nowVisible = gameObject.activeInHierarchy;
			if (nowVisible != Visible)
			{
				Visible = nowVisible;
				version++;
			}
		}

		ulong version = 0;

		public ulong Version
		{
			get
			{
				updateState();
				return version;
			}
		}
	}
}
