/*
 * Holds up to three device identifiers, each possibly null, plus a separately assigned userId;
 * AsId picks the first non-null identifier.
 */
using UnityEngine;

namespace Adman
{
    /*
	 * Contains different types os userId
	 */
    public class UserId
    {
        public readonly string advertisingId;
        public readonly string deviceId;
        public readonly string deviceOsId;

        public string userId;

        public UserId(string advertId, string deviceId, string osId)
        {
            this.advertisingId = advertId;
            this.deviceId = deviceId;
            this.deviceOsId = osId;
        }

        /// <summary>
        /// True only when all three identifiers are null; userId is not checked.
        /// </summary>
        public bool IsEmpty()
        {
            return (this.advertisingId == null && this.deviceId == null && this.deviceOsId == null);
        }

        /// <summary>
        /// Priority is advertisingId, then deviceId, then deviceOsId; for example (null, "d", "o")
        /// gives "d", and all null gives null.
        /// </summary>
        public string AsId()
        {
            return (this.advertisingId != null) ? this.advertisingId : ( (this.deviceId != null) ? this.deviceId : ((this.deviceOsId != null)? this.deviceOsId : null) );
        }
        public override string ToString()
        {
            return string.Format("userId={0}, advertId={1}, deviceId={2}, deviceOsId={3}", this.userId, this.advertisingId, this.deviceId, this.deviceOsId);

        }
    }
}
