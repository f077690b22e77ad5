/*
 * Shows an integer with a row of digit sprites, one per place from highest to lowest, each set to
 * baseSpriteName followed by its digit. Leading zeros are hidden unless align is ZeroAligned, and
 * SetActive applies the same hiding to the last number shown.
 */
using UnityEngine;

public class NumberCounter :MonoBehaviour {

  public enum Type : int
  {
    RightAligned = 0,
    LeftAligned,
    ZeroAligned,
    Num
  }


  [SerializeField]
  private string baseSpriteName;

  [SerializeField]
  private tk2dSprite[] numbers;

  [SerializeField]
  private Type align;


  private int mDivisionBase;
  private int mDispNum;


  private void Awake ()
  {
    this.CalcDivision ();
  }

  public void SetNum(int num)
  {
    // Awake does not run while the object is inactive, so the divisor is computed here if SetNum
    // is called first.
    if (this.mDivisionBase == 0) {
      this.CalcDivision ();
    }
    mDispNum = num;

    int divide = mDivisionBase;
    foreach( var n in numbers ){
      int val = num == 0 ? 0 : num / divide ;
      n.SetSprite (baseSpriteName+val);

      num = num == 0 ? 0 : num % divide ;

      if( align != Type.ZeroAligned ){
        // With three sprites and 42, the hundreds place is hidden and then 4 and 2 are shown; the
        // ones place is never hidden, so 0 still shows one digit.
        if (val == 0 && mDispNum < divide && divide >= 10) {
          n.gameObject.SetActive (false);
        } else {
          n.gameObject.SetActive (true);
        }
      }

      divide /= 10;
    }
  }

  public void SetInfinity ()
  {
    foreach( var num in this.numbers ){
      num.gameObject.SetActive (false);
    }
    this.numbers [0].gameObject.SetActive (true);
    this.numbers [0].SetSprite (baseSpriteName + "mugen");
  }

  public void SetActive( bool active )
  {
    if( mDivisionBase == 0 ){
      this.CalcDivision ();
    }

    int div = mDivisionBase;
    foreach( var num in numbers ){
      num.gameObject.SetActive( active );
      if (align != Type.ZeroAligned && mDispNum < div && div >= 10) {
        num.gameObject.SetActive (false);
      }
      div /= 10;
    }
  }

  private void CalcDivision ()
  {
    this.mDivisionBase = 1;
    // Multiplies in one factor of ten for each sprite after the first, so three sprites give 100.
    for (int i = 0; i < this.numbers.Length - 1; i++) {
      this.mDivisionBase *= 10;
    }
  }


  public string BaseSpriteName
  {
    get{ return baseSpriteName; }
    set { baseSpriteName = value; }
  }
}
