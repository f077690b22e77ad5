/*
 * Holds one row of character parameters as private Unity-serialized fields, so values can be
 * stored on an asset or component and shown in the Inspector. Each field has a public property
 * whose getter and setter read and write the field directly, with no checks or conversions. The
 * values cover the model choice, NPC AI choices, running and jumping tuning, NPC stamina, a
 * start-wait range, three integer stats and unlock requirements.
 */
using UnityEngine;

public class CharaParamExcelData : BaseExcelData
{
    /// <summary>
    /// Holds a Player2.ModelNum. CharacterModelManager.GetCharaModel turns this enum type into one
    /// of its eight prefabs and falls back to the Model00 prefab for any other value.
    /// </summary>
    [SerializeField]
    private Player2.ModelNum _ModelNum;

    /// <summary>
    /// Chooses the NPC behaviour type; the enum is declared on Player2.
    /// </summary>
    [SerializeField]
    private Player2.NPCAIType _NPCAIType;

    /// <summary>
    /// Chooses how an NPC picks its target; the enum is also declared on Player2.
    /// </summary>
    [SerializeField]
    private Player2.NPCTargetAIType _NPCTargetAIType;

    /// <summary>
    /// Top running speed. It is exposed through the property spelled RunMAxSpeed, not RunMaxSpeed.
    /// </summary>
    [SerializeField]
    private float _RunMaxSpeed;

    //加速度
    [SerializeField]
    private float _RunAccele;

    //加速度
    [SerializeField]
    private float _NPCRunAccele;

    //走っている時の減速
    [SerializeField]
    private float _RunSpeedDown;

    /// <summary>
    /// NPC counterpart of _RunSpeedDown, kept as a separate value so NPCs can be tuned apart from
    /// the player.
    /// </summary>
    [SerializeField]
    private float _NPCRunSpeedDown;

    //ジャンプ中の速度減少割合
    [SerializeField]
    private float _JumpSpeedDownRate;

    /// <summary>
    /// NPC stamina rate; nothing in this class limits its range.
    /// </summary>
    [SerializeField]
    private float _NPCStaminaRate;

    /// <summary>
    /// NPC stamina recovery amount, stored as written with no clamping.
    /// </summary>
    [SerializeField]
    private float _NPCStaminaRecovery;

    /// <summary>
    /// Lower end of a start-wait range that pairs with _StartWaitMax.
    /// </summary>
    [SerializeField]
    private float _StartWaitMin;

    /// <summary>
    /// Upper end of the start-wait range. No code here keeps it at or above _StartWaitMin.
    /// </summary>
    [SerializeField]
    private float _StartWaitMax;

    //パワー
    [SerializeField]
    private int _ParameterPower;

    //早さ
    [SerializeField]
    private int _ParameterSpeed;

    //ジャンプ
    [SerializeField]
    private int _ParameterJump;

    /// <summary>
    /// The Header attribute only adds a label above this field in the Inspector; it does not change
    /// the stored value.
    /// </summary>
    [SerializeField,Header("解放条件")]
    private int _ReleaseStatus;

    /// <summary>
    /// Inspector label for the level value that pairs with _ReleaseStatus.
    /// </summary>
    [SerializeField,Header("解放レベル")]
    private int _ReleaseLv;

    public Player2.ModelNum ModelNum
    {
        get
        {
            return _ModelNum;
        }

        set
        {
            _ModelNum = value;
        }
    }

    public Player2.NPCAIType NPCAIType
    {
        get
        {
            return _NPCAIType;
        }

        set
        {
            _NPCAIType = value;
        }
    }

    public Player2.NPCTargetAIType NPCTargetAIType
    {
        get
        {
            return _NPCTargetAIType;
        }

        set
        {
            _NPCTargetAIType = value;
        }
    }

    /// <summary>
    /// Callers must use this spelling. The getter and setter go straight to _RunMaxSpeed.
    /// </summary>
    public float RunMAxSpeed
    {
        get
        {
            return _RunMaxSpeed;
        }

        set
        {
            _RunMaxSpeed = value;
        }
    }

    public float RunAccele
    {
        get
        {
            return _RunAccele;
        }

        set
        {
            _RunAccele = value;
        }
    }

    public float NPCRunAccele
    {
        get
        {
            return _NPCRunAccele;
        }

        set
        {
            _NPCRunAccele = value;
        }
    }

    /// <summary>
    /// Running slowdown for the player; NPCs have their own value in NPCRunSpeedDown.
    /// </summary>
    public float RunSpeedDown
    {
        get
        {
            return _RunSpeedDown;
        }

        set
        {
            _RunSpeedDown = value;
        }
    }

    public float NPCRunSpeedDown
    {
        get
        {
            return _NPCRunSpeedDown;
        }

        set
        {
            _NPCRunSpeedDown = value;
        }
    }

    public float JumpSpeedDownRate
    {
        get
        {
            return _JumpSpeedDownRate;
        }

        set
        {
            _JumpSpeedDownRate = value;
        }
    }

    public float NPCStaminaRate
    {
        get
        {
            return _NPCStaminaRate;
        }

        set
        {
            _NPCStaminaRate = value;
        }
    }

    public float NPCStaminaRecovery
    {
        get
        {
            return _NPCStaminaRecovery;
        }

        set
        {
            _NPCStaminaRecovery = value;
        }
    }

    /// <summary>
    /// Setting this property does not adjust StartWaitMax, so callers keep the pair in order
    /// themselves.
    /// </summary>
    public float StartWaitMin
    {
        get
        {
            return _StartWaitMin;
        }

        set
        {
            _StartWaitMin = value;
        }
    }

    public float StartWaitMax
    {
        get
        {
            return _StartWaitMax;
        }

        set
        {
            _StartWaitMax = value;
        }
    }

    public int ParameterPower
    {
        get
        {
            return _ParameterPower;
        }

        set
        {
            _ParameterPower = value;
        }
    }

    public int ParameterSpeed
    {
        get
        {
            return _ParameterSpeed;
        }

        set
        {
            _ParameterSpeed = value;
        }
    }

    public int ParameterJump
    {
        get
        {
            return _ParameterJump;
        }

        set
        {
            _ParameterJump = value;
        }
    }


    /// <summary>
    /// Plain integer unlock value; no enum or range is enforced here.
    /// </summary>
    public int ReleaseStatus
    {
        get
        {
            return _ReleaseStatus;
        }

        set
        {
            _ReleaseStatus = value;
        }
    }


    public int ReleaseLv
    {
        get
        {
            return _ReleaseLv;
        }

        set
        {
            _ReleaseLv = value;
        }
    }
}
