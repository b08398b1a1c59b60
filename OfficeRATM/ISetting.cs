/*
 * Contract for a setting that can be localized, applied, or reset.
 */
namespace OfficeRATM
{
	internal interface ISetting
	{
		bool IsApplyNeeded { get; }

		void ApplyLocalizationStrings();
		void Apply();
		void Reset();
	}
}
