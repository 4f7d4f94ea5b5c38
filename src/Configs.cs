namespace SYNOLOR {
    //扫描方式（正反、单正、单反）
    public enum ScanPostion { Upside, Downside, Bothside };

    //彩色、白光
    public enum LightColor { Red, Green, Blue, White };

    //扫描仪类型（BSC3230、OCR）
    public enum ScannerType { BSC3230, OCR };
}
