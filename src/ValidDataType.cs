namespace MyControlsNew
{
    /// <summary>
    /// 数据类型。
    /// </summary>
    public enum ValidDataType
    {
        /// <summary>
        /// 不检查。
        /// </summary>
        Never,

        /// <summary>
        /// 整数。
        /// </summary>
        Int,

        /// <summary>
        /// 正整数。
        /// </summary>
        IntPostive,

        /// <summary>
        /// 非负整数。
        /// </summary>
        IntZeroPostive,

        /// <summary>
        /// 浮点数。
        /// </summary>
        Float,

        /// <summary>
        /// 正浮点数。
        /// </summary>
        FloatPostive,

        /// <summary>
        /// 非负浮点数。
        /// </summary>
        FloatZeroPostive,

        /// <summary>
        /// URL。
        /// </summary>
        Url,

        /// <summary>
        /// 邮箱地址。
        /// </summary>
        Mail,

        /// <summary>
        /// 汉字。
        /// </summary>
        ChineseChars,

        /// <summary>
        /// 字母。
        /// </summary>
        EnglishChars,

        /// <summary>
        /// 英文加数字。
        /// </summary>
        EngNum,

        /// <summary>
        /// 英文加数字加下划线。
        /// </summary>
        EngNumUnerline,

        /// <summary>
        /// 电话号码。
        /// </summary>
        PhoneNumber,

        /// <summary>
        /// 手机号码。
        /// </summary>
        MobileNumber,

        /// <summary>
        /// 邮政编码。
        /// </summary>
        PostalCode,

        /// <summary>
        /// 自定义。
        /// </summary>
        Custom
    }
}
