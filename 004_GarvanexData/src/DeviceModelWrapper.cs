/*
 * Presents device model data as an ICSObject, either copied field by field from a DeviceModel or
 * given directly. The ObjectType is fixed and the object is never a system object. It can be
 * cloned, but it rejects data access.
 */
namespace Garvanex.Data
{
	using CentralServer;
	using System;

	public class DeviceModelWrapper : ICSObject, ICloneable
	{
		/// <summary>
		/// ObjectType returns this constant for every instance, so all wrappers report the same
		/// object type.
		/// </summary>
		private const int DeviceModelObjectType = 10006;

		public DeviceModelWrapper(int id, string title, string driverData, string vendor, int channelCount, DeviceModelCapabilities capabilities)
		{
			Id = id;
			Title = title;
			DriverData = driverData;
			Vendor = vendor;
			ChannelCount = channelCount;
			Capabilities = capabilities;
		}

		/// <summary>
		/// Only Id is set here, so every other property keeps its default of null or zero.
		/// </summary>
		public DeviceModelWrapper(int id)
		{
			Id = id;
		}

		public DeviceModelWrapper(DeviceModel model)
		{
			// The source model is kept so callers can reach the fields that this wrapper does not
			// copy.
			DeviceModel = model;
			Id = model.Id;
			Title = model.Title;
			DriverData = model.DriverData;
			Vendor = model.Vendor;
			ChannelCount = model.ChannelCount;
			Capabilities = model.Capabilities;
		}

		public DeviceModelCapabilities Capabilities { get; private set; }

		public int ChannelCount { get; private set; }

		public string DriverData { get; private set; }

		public string Title { get; private set; }

		public string Vendor { get; private set; }

		public DeviceModel DeviceModel { get; private set; }

		public object Clone()
		{
			// This is a shallow copy, so reference members such as DeviceModel are shared with the
			// original.
			return MemberwiseClone();
		}

		public void AccessToData(IObjectDataAccessor DataAccessor)
		{
			// This always throws, so a wrapper cannot be read or written through an
			// IObjectDataAccessor.
			throw new InvalidOperationException();
		}

		public bool IsSystemObject
		{
			get { return false; }
		}

		public int Id { get; set; }

		public CSObjectTypes ObjectType
		{
			get { return (CSObjectTypes)DeviceModelObjectType; }
		}
	}
}
