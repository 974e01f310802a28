/*
 * Holds one input's settings: a sound file path and an inversion flag. XML serialization writes
 * only the flag, because the path is marked XmlIgnore. Equality compares the resolved paths
 * without regard to case, then the flags. Clone builds a field-by-field copy through the virtual
 * CopyTo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace WeekSchedulerLoader
{
	[XmlRoot("Input", IsNullable = false)]
	public class Input : IEquatable<Input>
	{
		#region SERIALIZED
		[XmlIgnore()]
		public String     sndTrkFile;
		[XmlElement]
		public bool       isInverted;

		#endregion
		#region CONSTRUCTORS

		public Input()
		{
            this.sndTrkFile = null;
			this.isInverted = false;
		}
		#endregion
		#region METHODS
		public object Clone()
		{
			// CopyTo is protected virtual, so a derived type can add its own fields to the copy.
			return this.CopyTo(new Input());
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (Object.ReferenceEquals(this, obj))
			{
				return true;
			}
			if (this.GetType() != obj.GetType())
			{
				return false;
			}

			Input cmpObj = (Input)obj;
			// Once the runtime types are known to match, the comparison goes to the typed overload
			// below.
			return this.Equals(cmpObj);
		}

		public bool Equals(Input cmpObj)
		{
			if (cmpObj == null)
			{
				return false;
			}
			if (Object.ReferenceEquals(this, cmpObj))
			{
				return true;
			}
            if (this.sndTrkFile != null && cmpObj.sndTrkFile != null)
            {
                // Paths are resolved to full form and compared without regard to case, after
                // trailing backslashes are removed. So "C:\Snd\Bell.wav" equals "c:\snd\bell.wav",
                // and relative paths resolve against the current directory. When both paths are
                // null, the path check passes.
                if (String.Compare(Path.GetFullPath(this.sndTrkFile).TrimEnd('\\'), Path.GetFullPath(cmpObj.sndTrkFile).TrimEnd('\\'), true) != 0)
                {
                    return false;
                }
            }
            else
            {
				if (this.sndTrkFile == null && cmpObj.sndTrkFile != null)
				{
					return false;
				}
				if (this.sndTrkFile != null && cmpObj.sndTrkFile == null)
				{
					return false;
				}
			}
			if (this.isInverted != cmpObj.isInverted)
			{
				return false;
			}

			return true;
		}

		protected virtual Input CopyTo(Input target)
		{
			target.sndTrkFile = this.sndTrkFile;
			target.isInverted = this.isInverted;
			return target;
		}
		#endregion
	}
}
