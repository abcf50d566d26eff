/*
 * Holds a listing's GUID contents, price and number, raising Changed from each setter only when
 * the value actually changes.
 */
using System;
using System.Collections.Generic;

using JsonFx.Json;
using solnerex.core.events;

public class Listing
{
	public class Changed : SOLNEREXEvent { }

	private List<Guid> _contents;

	[JsonName("contents")]
	public List<Guid> Contents
	{
		get {
			if (_contents == null) {
				_contents = new List<Guid>(new Guid[] { });
			}
			return _contents;
		}
		set {
			// This is a reference comparison: assigning an equal but distinct list raises Changed,
			// while editing the current list in place does not.
			if (_contents != value) {
				_contents = value;
				this.DispatchEvent(new Changed());
			}
		}
	}

	private int _price;

	[JsonName("price")]
	public int Price
	{
		get {
			return _price;
		}
		set {
			if (_price != value) {
				_price = value;
				this.DispatchEvent(new Changed());
			}
		}
	}

	public int _number;

	[JsonName("number")]
	public int Number
	{
		get {
			return _number;
		}
		set {
			if (_number != value) {
				_number = value;
				this.DispatchEvent(new Changed());
			}
		}
	}	
}
