/*
 * Shows three reward numbers of a region sheet in IntTargets: credits per mission, credits for a
 * boss kill and tokens for a boss kill. FillDrivenProperty reports the value field of each target
 * as a driven property.
 */
using Rentetor.Tools.PropertyDriver;
using Rentetor.Tools.ValueTarget;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    /// <summary>
    /// Makes the component run in edit mode as well, so the numbers update in the editor.
    /// </summary>
    [ExecuteAlways]
    internal class RegionSheetRewardsView : RegionSheetUiElement, IPropertyDriverObject
    {
        [SerializeField] private IntTarget _creditsPerMission = null;
        [SerializeField] private IntTarget _creditsBossKill = null;
        [SerializeField] private IntTarget _tokenBossKill = null;

        /// <summary>
        /// No extra subscriptions; the view depends only on the sheet passed to SetUp.
        /// </summary>
        protected override void AdditionnalRegister(bool toggle)
        {
        }

        protected override void SetUp(RegionSheet sheet)
        {
            // Without a sheet all three targets show zero instead of keeping old values.
            if (sheet.IsNull())
            {
                _creditsPerMission.SafeSetValue(0);
                _creditsBossKill.SafeSetValue(0);
                _tokenBossKill.SafeSetValue(0);
                return;
            }

            _creditsPerMission.SafeSetValue(sheet.CreditPerMission);
            _creditsBossKill.SafeSetValue(sheet.CreditBossKill);
            _tokenBossKill.SafeSetValue(sheet.TokenBossKill);
        }

        public void FillDrivenProperty(System.Collections.Generic.HashSet<SDrivenProperty> tracked)
        {
            // nameof gives only the field name, so each entry pairs the target object with the
            // name of its value field.
            tracked.Add((_creditsPerMission, nameof(_creditsPerMission._valueRef)));
            tracked.Add((_creditsBossKill, nameof(_creditsBossKill._valueRef)));
            tracked.Add((_tokenBossKill, nameof(_tokenBossKill._valueRef)));
        }
    }
}
