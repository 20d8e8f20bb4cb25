/*
 * Starts force-velocity motion on the character this sits on. Force looks up the asset named by
 * AttackForceName, and Knockback looks up the one named by DamageForceName. AutoSetting copies
 * each enum into its string field unless the enum is None, and OnValidate converts the strings
 * back into the enums. Awake caches the owner and CharacterForceVelocity components, so it must
 * run before Force or Knockback.
 */
using BeldeRen;
using ObmeRix.Data;

namespace ObmeRix
{
    public class ForceVelocityController : XBehaviour
    {
        public FVNames AttackForceName;
        public FVNames DamageForceName; 

        /// <summary>
        /// Only Knockback reads this flag and pushes opposite to it; Force uses the owner's facing
        /// instead.
        /// </summary>
        public bool IsFacingRight;

        public string AttackForceNameString;
        public string DamageForceNameString;

        private TSCharacter _owner;
        private CharacterForceVelocity _characterFV;

        public override void AutoSetting()
        {
            if (AttackForceName != FVNames.None)
            {
                AttackForceNameString = AttackForceName.ToString();
            }
            if (DamageForceName != FVNames.None)
            {
                DamageForceNameString = DamageForceName.ToString();
            }
        }

        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref AttackForceName, AttackForceNameString, false);
            TSEnumEx.ConvertTo(ref DamageForceName, DamageForceNameString, false);
        }

        protected void Awake()
        {
            _owner = GetComponent<TSCharacter>();
            _characterFV = GetComponent<CharacterForceVelocity>();
        }

        public void Force()
        {
            ForceVelocityAsset forceVelocityAsset = ScriptableDataManager.FindForceVelocity(AttackForceName);
            if (forceVelocityAsset.IsValid())
            {
                _characterFV?.StartForceVelocity(forceVelocityAsset, _owner.IsFacingRight, this);
            }
        }

        public void Knockback()
        {
            ForceVelocityAsset forceVelocityAsset = ScriptableDataManager.FindForceVelocity(DamageForceName);
            _characterFV?.StartForceVelocity(forceVelocityAsset, !IsFacingRight, this);
        }
    }
}
