/*
 * Declares signature display settings. Flags choose which certificate details are written and
 * whether labels appear, whether the subject name shows and whether the field is divided, and a
 * code sets the text position.
 */
namespace cytanor.report
{
	public interface SignatureProperties
	{
		/// <summary>
		/// Text position codes are 0 for left and 1 for right.
		/// </summary>
		public const int POSITION_LEFT = 0;

		public const int POSITION_RIGHT = 1;

		void setWriteCertificateSubjectName(bool b);

		bool getWriteCertificateSubjectName();

		void setWriteCertificateLocation(bool b);

		bool getWriteCertificateLocation();

		void setWriteCertificateDistinguishedName(bool b);

		bool getWriteCertificateDistinguishedName();

		void setWriteCertificateDate(bool b);

		bool getWriteCertificateDate();

		void setWriteCertificateReason(bool b);

		bool getWriteCertificateReason();

		void setWriteCertificateLabels(bool b);

		bool getWriteCertificateLabels();

		void setShowSubjectName(bool b);

		bool getShowSubjectName();

		void setDivideField(bool b);

		bool getDivideField();

		void setTextPosition(int i);

		int getTextPosition();
	}
}
