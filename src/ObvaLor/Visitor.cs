namespace ObvaLor
{
    /// <summary>
    /// SDK 服务访问入口；在 ObvaLor 命名空间内代替全局的 Visitor
    /// </summary>
    public static class Visitor
    {
        /// <summary>
        /// Each module is created once, at first use of this class, and shared by all callers.
        /// </summary>
        public static UserModule user { get; } = new UserModule();

        public static SensitiveModule sensitive { get; } = new SensitiveModule();

        public static CaptchaModule captchaModule { get; } = new CaptchaModule();

        public static ChatService ChatService { get; } = new ChatService();
    }
}
