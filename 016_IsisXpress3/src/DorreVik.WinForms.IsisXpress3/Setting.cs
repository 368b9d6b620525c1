/*
 * Wraps one native worker instance handle and exposes a scan setting's value, defaults, range and
 * choice list through calls into WorkerImports. Every accessor passes the stored handle, checks
 * the returned status code and hands any nonzero code, with the handle, to
 * ErrorHandler.HandleIsisError. If that handler returns, the accessor still converts and returns
 * the out values. It casts ints to enums, builds a RationalType from a numerator and denominator,
 * or reads an ANSI string from a returned pointer. The current list choice is held in the worker,
 * and the indexed list reads change it.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DorreVik.Common;
using DorreVik.IsisXpress3;
using DorreVik.IsisXpress3.Enums;
using DorreVik.IsisXpress3.Events;



//the core method definitions that interact with the Worker DLLs to carry out operations
namespace DorreVik.WinForms.IsisXpress3 {
 public class Setting {
  /// <summary>
  /// Set only by the constructor and passed unchanged as the first argument of every worker call.
  /// </summary>
  private IntPtr ISISid; 
  public Setting(IntPtr instanceId)
  {
   ISISid = instanceId;
  }
  public ScanSettingInfo ScanSetting {
   get {
    int ret;
    int setting;
    ret = WorkerImports.WrkrGetScanSetting(ISISid,out setting);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
    // The worker's int is cast straight to the enum, so a number with no named member comes back
    // as an unnamed ScanSettingInfo value.
    return (ScanSettingInfo)setting;
   }
   set {
    int ret;
    ret = WorkerImports.WrkrPutScanSetting(ISISid,(int)value);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
   }
  }
  public Int32 Advanced { 
   get { 
    int ret;
    int temp;
    ret = WorkerImports.WrkrGetAdvanced(ISISid, out temp);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
    return temp;
   }
   set {
    int ret;
    ret = WorkerImports.WrkrPutAdvanced(ISISid, value);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
   }
  }
  public DataTypeInfo DataType { 
   get { 
    int ret;
    int temp;
    // Read-only; reports the setting's data type as the worker's int cast to DataTypeInfo.
    ret = WorkerImports.WrkrGetScanChoiceType(ISISid,out temp);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
    return(DataTypeInfo)temp;
   }
  }
  public bool Supported { 
   get { 
    int ret;
    bool temp;
    ret = WorkerImports.WrkrGetSettingSupported(ISISid,out temp);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
    return temp;
   }
  }
  public string StringValue { 
   get { 
    int ret;
    string str="";
    IntPtr tmpPtr;
    ret=WorkerImports.WrkrGetScanSettingAscii(ISISid, out tmpPtr);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
    // PtrToStringAnsi copies the native ANSI text into a managed string and gives null for a zero
    // pointer. The initial empty string is always overwritten.
    str=Marshal.PtrToStringAnsi(tmpPtr);
    return str;
   }
   set {
    int ret;
    ret = WorkerImports.WrkrPutScanSettingAscii(ISISid,value);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
   }
  }
  public Int32 LongValue { 
   get { 
    int ret;
    int temp;
    ret = WorkerImports.WrkrGetScanSettingLong(ISISid, out temp);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
    return temp;
   }
   set {
    int ret;
    ret = WorkerImports.WrkrPutScanSettingLong(ISISid,value);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
   }
  }  
  public RationalType RationalValue { 
   get { 
    int ret;
    int numerator;
    int denominator;
    // The 0/0 value is only a holder; both fields are overwritten from the out values, even after
    // a nonzero status.
    RationalType thisRational=new RationalType(0,0);
    ret=WorkerImports.WrkrGetRational(ISISid, out numerator, out denominator);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
    thisRational.Numerator=(Int32)numerator;
    thisRational.Denominator=(Int32)denominator;
    return thisRational;
   }
   set {
    int ret;
    // The setter splits the RationalType into two separate int arguments; the worker never
    // receives the struct itself.
    ret = WorkerImports.WrkrPutRational(ISISid,(int)value.Numerator,(int)value.Denominator);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
   }
  }
  public RationalType RationalStep() {
   int ret;
   int numerator;
   int denominator;
   RationalType thisRational=new RationalType(0,0);
   // Same pattern as RationalValue's getter, but it reads the step through WrkrGetRationalStep.
   ret=WorkerImports.WrkrGetRationalStep(ISISid, out numerator, out denominator);
   if(ret!=0) 
    ErrorHandler.HandleIsisError(ret, ISISid);
   thisRational.Numerator=(Int32)numerator;
   thisRational.Denominator=(Int32)denominator;
   return thisRational;
  }
  public Int32 LongDefault (Int32 index) { 
   int ret;
   int temp=0;
   // The index goes after the out parameter in the native call. temp starts at 0 so it has a value
   // before being passed.
   ret = WorkerImports.WrkrGetScanSettingLongDefault(ISISid,out temp,index);
   if(ret!=0) 
    ErrorHandler.HandleIsisError(ret, ISISid);
   return temp;
  }
  public Int32 LongDefault () { 
   // Shorthand for index 0; e.g. LongDefault() returns the same as LongDefault(0).
   return LongDefault(0);
  }
  public string StringDefault() {
   int ret;
   string str="";
   IntPtr tmpPtr;
   ret=WorkerImports.WrkrGetScanSettingAsciiDefault(ISISid, out tmpPtr);
   if(ret!=0) 
    ErrorHandler.HandleIsisError(ret, ISISid);
   str=Marshal.PtrToStringAnsi(tmpPtr);
   return str;
  }
  public RationalType RationalDefault(Int32 index) { 
   int ret;
   int numerator;
   int denominator;
   RationalType thisRational=new RationalType(0,0);
   // As with LongDefault, the index is the last native argument, and the parameterless overload
   // below passes 0.
   ret=WorkerImports.WrkrGetRationalDefault(ISISid,out numerator, out denominator, index);
   if(ret!=0) 
    ErrorHandler.HandleIsisError(ret, ISISid);
   thisRational.Numerator=(Int32)numerator;
   thisRational.Denominator=(Int32)denominator;
   return thisRational;
  }
  public RationalType RationalDefault() { 
   return RationalDefault(0);
  }
  //returns the minimum long value the selected setting can hold
  public Int32 RangeMinimumLong { 
   get { 
    int ret;
    int temp;
    // The range bounds come from the ScanChoiceMin and ScanChoiceMax worker calls, not from the
    // choice list.
    ret = WorkerImports.WrkrGetScanChoiceMin(ISISid, out temp);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
    return temp;
   }
  }
  //returns the maximum long value the selected setting can hold
  public Int32 RangeMaximumLong { 
   get { 
    int ret;
    int temp;
    ret = WorkerImports.WrkrGetScanChoiceMax(ISISid, out temp);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
    return temp;
   }
  }

  //returns the minimum RationalType value a setting can hold
  public RationalType RangeMinimumRational() {
   int ret;
   int numerator;
   int denominator;
   RationalType thisRational=new RationalType(0,0);
   ret=WorkerImports.WrkrGetRangeMinimumRational(ISISid,out numerator, out denominator);
   if(ret!=0) 
    ErrorHandler.HandleIsisError(ret, ISISid);

   thisRational.Numerator=numerator;
   thisRational.Denominator=denominator;

   return thisRational;
  }
  //returns the maximum RationalType value a setting can hold
  public RationalType RangeMaximumRational() {
   int ret;
   int numerator;
   int denominator;
   RationalType thisRational=new RationalType(0,0);
   ret=WorkerImports.WrkrGetRangeMaximumRational(ISISid,out numerator, out denominator);
   if(ret!=0) 
    ErrorHandler.HandleIsisError(ret, ISISid);

   thisRational.Numerator=numerator;
   thisRational.Denominator=denominator;

   return thisRational;
  }

  public Int32 ListCount { 
   get { 
    int ret;
    int numChoices;
    // Gives the number of choices, so valid list positions run from 0 to ListCount - 1 under
    // zero-based indexing.
    ret = WorkerImports.WrkrGetScanNumChoices(ISISid,out numChoices);
    if(ret!=0) 
     ErrorHandler.HandleIsisError(ret, ISISid);
    return numChoices;
   }
  }
  public Int32 ListIndex { 
   get { 
    // The getter never queries the worker. It always reports status 10005 to the handler and
    // returns -1 if the handler returns.
    ErrorHandler.HandleIsisError(10005, ISISid);
    return -1;
   }
   set { 
    int ret;
    // Moves the worker's current choice. ListString(), ListLong() and ListRational() then read
    // that choice.
    ret = WorkerImports.WrkrSetListIndex(ISISid, value);
    if(ret!=0)
     ErrorHandler.HandleIsisError(ret, ISISid);
   }
  }
  public string ListString() {
   int ret;
   string str="";
   IntPtr tmpPtr;
   ret=WorkerImports.WrkrGetScanChoiceAscii(ISISid,out tmpPtr);
   if(ret!=0) 
    ErrorHandler.HandleIsisError(ret, ISISid);
   str=Marshal.PtrToStringAnsi(tmpPtr);
   return str;
  }
  public string ListString(Int32 index) {
   // Sets ListIndex as a side effect, and the choice stays moved after the call returns. For
   // example, ListString(2) followed by ListLong() reads the long of choice 2.
   ListIndex = index;
   return ListString();
  }
  public Int32 ListLong() { 
   int ret;
   int temp;
   ret = WorkerImports.WrkrGetScanChoiceLong(ISISid, out temp);
   if(ret!=0)
    ErrorHandler.HandleIsisError(ret, ISISid);
   return temp;
  }
  public Int32 ListLong(Int32 index) { 
   // Same two-step pattern as ListString(index): set the choice, then read it.
   ListIndex = index;
   return ListLong();
  }
  public RationalType ListRational() { 
   int ret;
   int numerator;
   int denominator;
   RationalType thisRational=new RationalType(0,0);
   ret=WorkerImports.WrkrGetScanChoiceRational(ISISid, out numerator, out denominator);
   if(ret!=0) 
    ErrorHandler.HandleIsisError(ret, ISISid);
   thisRational.Numerator=numerator;
   thisRational.Denominator=denominator;
   return thisRational;
  }
  public RationalType ListRational(Int32 index) { 
   // The rational is read from the choice just selected, building a RationalType as ListRational()
   // does.
   ListIndex = index;
   return ListRational();
  }
 }
}
