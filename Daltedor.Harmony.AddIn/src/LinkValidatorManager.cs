using System.Collections.Generic;

namespace Daltedor.Harmony.AddIn {

	/// <summary>
	/// Store and use multiple link validators to determine if link are valid.
	/// If there are no validators registered, no link is considered valid
	/// </summary>
	public class LinkValidatorManager : ILinkValidatorManager {

		public void AddValidator( ILinkValidator validator ) {
		  // Nulls and duplicates are ignored, so each validator runs at most once.
		  if( validator != null && !Validators.Contains( validator ) ) {
			Validators.Add( validator );
		  }
		}

		/// <returns>true if removed successfully</returns>
		public bool RemoveValidator( ILinkValidator validator ) {
		  return Validators.Remove( validator );
		}

		/// <summary>
		/// Validator manager will call the validators until the first one found that does not consider the link valid
		/// </summary>
		public bool IsLinkValid( string link ) {
			// With no validators every link is invalid; TrueForAll stops at the first validator
			// that rejects the link.
			return Validators.Count != 0 && Validators.TrueForAll( v => v.LinkValid(link) );
		}

		/// <summary>
		/// The list is exposed to the assembly; the manager itself never locks it.
		/// </summary>
		internal List<ILinkValidator> Validators = new List<ILinkValidator>();
	}
}
