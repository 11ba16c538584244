/* Stand-in for the product's native library fadlib2.dll / fadlib232.dll: GetPrirozaCryptPreamble
 * and PrirozaEncrypt (the PIN that CSSnapinHelper writes). Mapped with a Mono dllmap in the
 * extension snap-in's .dll.config. */
