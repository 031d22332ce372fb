namespace belratec.Comm
{
    // 패킷 정보를 저장하는 클래스
    public class Packet
    {
        public string Str;         // 원본 패킷 문자열
        /// <summary>
        /// Readers must cast Tag back to the type it was parsed into.
        /// </summary>
        public object Tag;         // 파싱된 객체
    }
}
