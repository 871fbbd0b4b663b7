namespace Common
{
    /// <summary>
    /// Completes a generated numeric code with its check digit (Luhn, mod 10).
    /// </summary>
    public class ValidateCode
    {
        public string getCodeInfo(string code)
        {
            int sum = 0;
            bool dbl = true;
            for (int i = code.Length - 1; i >= 0; i--)
            {
                if (!char.IsDigit(code[i])) continue;
                int d = code[i] - '0';
                if (dbl) { d *= 2; if (d > 9) d -= 9; }
                sum += d;
                dbl = !dbl;
            }
            return code + ((10 - sum % 10) % 10);
        }
    }
}
