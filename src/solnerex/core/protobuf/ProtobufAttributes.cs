/*
 * Attribute collection backed by a protobuf file at Path. Constructing with a list writes it to
 * disk and fills the in-memory map at once. Constructing without one only checks that the file
 * exists, and the file is read whole on the first lookup. UpdateWith rewrites the file and
 * refreshes entries in place, and Clear also deletes the file.
 */
using System;
using System.IO;
using System.Collections.Generic;  

using solnerex.core.attributes;

using solnerex.Protobuf;

using Attribute = solnerex.Protobuf.Attribute;

namespace solnerex.core.protobuf
{
	public sealed class ProtobufAttributes : MutableAttributes
	{
		bool protoDataLoaded;
		
		public ProtobufAttributes(string path) : this(path, AttributeDefinitions.Definitions)
		{}
		
		public ProtobufAttributes(string path, IEnumerable<Attribute> attributes) : this(path, AttributeDefinitions.Definitions, attributes)
		{}
		
		public ProtobufAttributes(string path, IAttributeDefinitions definitions, IEnumerable<Attribute> attributes) : base(definitions)
		{
			Path = path;
			if(attributes == null)
			{
				throw new ArgumentNullException();
			}
			// Parent directories are created first so the write can target a new location.
			Directory.CreateDirectory(Directory.GetParent(Path).FullName);
			ProtobufProcessor.ToDisk(attributes, Path);
			foreach(var attr in attributes)
			{
				IAttribute iAttr;
				// Attributes that fail conversion are still written to disk but are left out of
				// the map.
				if(attr.TryToIAttribute(out iAttr))
				{
					data[attr.name] = (IMutableAttribute)iAttr;
				}
			}
			protoDataLoaded = true;
		}
		
		public ProtobufAttributes(string path, IAttributeDefinitions definitions) : base(definitions)
		{
			Path = path;
			if(!File.Exists(Path)) { throw new InvalidOperationException(string.Format("No protobuf data found at {0}", Path)); }
		}
		
		public string Path { get; private set; }
		
		protected override IMutableAttribute getAttributeInternal(int key)
		{
			IMutableAttribute retVal = null;
			// Once loaded, the flag stays true, so only the call that performs the load can return
			// a match here; a missing file returns null without loading.
			if(!protoDataLoaded && File.Exists(Path))
			{
				var attributes = ProtobufProcessor.FromDisk<IEnumerable<Attribute>>(Path);
				if(attributes == null) { throw new IOException("Unable to load attributes from disk"); }
				foreach (var attr in attributes)
				{
					IAttribute iAttr;
					if(attr.TryToIAttribute(out iAttr))
					{
						data[attr.name] = (IMutableAttribute)iAttr;
						if(attr.name == key)
						{
							retVal = (IMutableAttribute)iAttr;
						}
					}
				}
				protoDataLoaded = true;
			}
			return retVal;
		}
		
		public override void SetAttribute(IAttribute attribute)
		{
			throw new InvalidOperationException("Cannot set attribute on ProtobufAttributes without solnerex.Protobuf.Attribute. If you really need to do this, use the FromIAttribute() extension method in ProtobufProcessor.");
		}
		
		public void UpdateWith(IEnumerable<Attribute> attrs)
		{
			ProtobufProcessor.ToDisk(attrs, Path);
			// Existing entries are cleared rather than removed, so the same instances are kept and
			// names absent from attrs stay cleared.
			foreach(var attr in data)
			{
				attr.Value.Clear();
			}
			foreach (var attr in attrs)
			{
				IAttribute iAttr;
				if(attr.TryToIAttribute(out iAttr))
				{
					IMutableAttribute mutableAttribute;
					if(data.TryGetValue(attr.name, out mutableAttribute))
					{
						mutableAttribute.Set(iAttr);
					}
					else
					{
						data.Add(attr.name, (IMutableAttribute)iAttr);
					}
				}
			}
		}
		
		public override void Clear()
		{
			base.Clear();
			File.Delete(Path);
		}
	}
}
