//キャラクターの解放条件(CharaParamExcelData.ReleaseStatusの値)
public enum CharaSelectStatus
{
	NONE,		//条件なし(最初から解放)
	STANDARD,	//スタンダードのステージクリア(ReleaseLv)
	FLAGHUNT,	//フラグハントのステージクリア(ReleaseLv)
}
