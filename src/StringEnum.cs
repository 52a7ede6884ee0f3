using System;
using System.Reflection;
using System.ComponentModel;

/*
 * 
 * 使用目的:
 * enumのDescriptionAttributeに設定した値を引っ張り出す
 * 
 * ※参考
 * http://www.atmarkit.co.jp/fdotnet/csharptips/066enumdescription/enumdescription.html
 */

public static class StringEnum
{
    /// <summary>
    /// 列挙型の値から定義したテキストを取得する
    /// </summary>
    /// <typeparam name="T"></typeparam> 
    /// <param name="enumerationValue"></param>
    /// <returns></returns>
    public static string GetDescription<T>(this T enumerationValue)
    where T : struct
    {
        // GetType on a boxed struct gives the runtime enum type; the struct constraint alone still
        // lets non-enum value types through, hence the check.
        Type type = enumerationValue.GetType();
        if (!type.IsEnum)
        {
            throw new ArgumentException(
                "EnumerationValue must be of Enum type",
                "enumerationValue");
        }

        //Tries to find a DescriptionAttribute for a potential friendly name
        //for the enum
        MemberInfo[] memberInfo = type.GetMember(enumerationValue.ToString());
        // ToString of a value with no named member (for example a cast number, or a combined flags
        // value) finds no member, so the lookup falls through to the plain ToString result.
        if (memberInfo != null && memberInfo.Length > 0)
        {
            object[] attrs = memberInfo[0].GetCustomAttributes(
                typeof(DescriptionAttribute),
                false);

            if (attrs != null && attrs.Length > 0)
            {
                //Pull out the description value
                return ((DescriptionAttribute)attrs[0]).Description;
            }
        }

        //If we have no description attribute, just return the ToString of the enum
        FieldInfo fieldInfo = enumerationValue.GetType().GetField(enumerationValue.ToString());

        // Repeats the member lookup through GetField; it only returns something the first lookup
        // would already have returned.
        if (fieldInfo != null)
        {
            DescriptionAttribute[] DescriptionAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (DescriptionAttributes != null && DescriptionAttributes.Length > 0) {
                //Pull out the description value
                return DescriptionAttributes[0].Description;
            }
        }
        // Without a Description the enum name itself is shown, so a missing translation shows the
        // identifier rather than failing.
        return enumerationValue.ToString();

    }

}
